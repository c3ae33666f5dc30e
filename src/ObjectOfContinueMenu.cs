/*
 * Makes one entry in a continue-menu sequence. TurnOn picks a show test by type and runs it
 * through TurnOnAndBrake. If the test passes, it activates this object and notifies the sibling
 * ContinueMenuControler; if not, it asks that controller to move to the next entry. Extra objects
 * share the static blockExtras flag, so after one extra shows, later extras are refused. Several
 * tests have side effects, such as a stored flag, consumed qualification notices or a counter, so
 * each call can change later results.
 */
using System;
using UnityEngine;
using Stuff;

public class ObjectOfContinueMenu : MonoBehaviour
{
	public NotificationTypeInMenu type = NotificationTypeInMenu.DEFAULT;
	
	public bool GameplayEndMenu;
	
	
	/// <summary>
	/// Set the first time an extra object passes its test.
	/// </summary>
	public static bool blockExtras = false;
	
	public bool isExtraObject = false;
	
	public MeshRenderer targetRend;
	
	ContinueMenuControler _continueMenuControler;

	public ButtonWithDelegate button;
	
	ContinueMenuControler continueMenuControler
	{
		get
		{
			if(_continueMenuControler == null)
			{

				// Looked up among sibling objects on first use, then cached.
				_continueMenuControler = HierarchyUtilities.Get_From_Brotherhood<ContinueMenuControler>(gameObject) as ContinueMenuControler;
			}
			
			return _continueMenuControler;
		}
		
	}
	
	/// <summary>
	/// Advanced by every WEAPON test on any instance.
	/// </summary>
	public static int weapon_offset = 0;
	
	/// <summary>
	/// While extras are blocked, an extra object is refused without running its test, so the test's
	/// side effects are skipped too.
	/// </summary>
	public bool TurnOnAndBrake(Func<bool> function)
	{
		if(isExtraObject && blockExtras)
		{
			return false;
		}
		
		if(function())
		{
			if(isExtraObject) blockExtras = true;
				
			
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public virtual void TurnOn()
	{
		// A type with no matching case never shows.
		Func<bool> function = delegate() { return false;};
		
		switch(type)
		{
			case NotificationTypeInMenu.ANOTHER_GAME:
				
			function =  delegate() 
				{
						// Three independent rolls. For example, a base probability of 0.2 gives a
						// high-monetization user a 0.05 chance from the first check alone.
						if(GameSettings.IS_HIGH_MONETIZATION_USER && GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP > 3 && UnityEngine.Random.value < ResourcesData.ourInsterestitialProbability.value/4  )
							return true;

						if(GameSettings.IS_PAID_USER && GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP > 3  && UnityEngine.Random.value < ResourcesData.ourInsterestitialProbability.value/7)
							return true;
						
						
						if(GameSettings.NUMBER_OF_SESSIONS > 3 && GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS > 60 && UnityEngine.Random.value < ResourcesData.ourInsterestitialProbabilityForAllUsers.value )
							return true;
						
						return false;
				};
			
			break;
				
				
			case NotificationTypeInMenu.DRIFT_ZONE2:
				
				function = delegate()
				{
					// Shown once when more than two gameplays are done; the flag is stored with it.
					if(GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS > 2 && PlayerPrefs.GetInt("df2advert", 0)==0)
					{
						PlayerPrefs.SetInt("df2advert", 1);
						return true;
					}
					
					
					// The flag is set here as well, so the guaranteed showing is lost if this runs
					// while there are two or fewer gameplays.
					PlayerPrefs.SetInt("df2advert", 1);
					
					if( GameSettings.IS_PAID_USER && GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP > 3)
						if(UnityEngine.Random.value < 0.3f) 
						{
							Debug.Log("DF2");
							return true;
						}
					
					// It always shows with zero total gameplays; otherwise it shows on a 25% roll.
					if(GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS == 0 || UnityEngine.Random.value < 0.25f ) 
					{
						Debug.Log("DF2");
						return true;
					}
					
					Debug.Log("NOPE"+GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS);
					return false;
				};
				
				break;
			
			case NotificationTypeInMenu.BEST_CHOICE:
				
				function = delegate()
				{
					// Paid users get double the probability, capped at 0.5; for example, 0.3
					// becomes 0.5.
					if(GameSettings.IS_PAID_USER && UnityEngine.Random.value <  Mathf.Clamp(ResourcesData.probabilityInapRecomendation.value*2, 0, 0.5f) )
						return true;

					if(!GameSettings.IS_PAID_USER && GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP > 3  && UnityEngine.Random.value <  ResourcesData.probabilityInapRecomendation.value)
						return true;
					
					return false;
				};
				
				break;
			
			
				
			case NotificationTypeInMenu.DEFAULT:
				
				function = delegate()
				{
					return true;
				};
				
				break;
				
			
			case NotificationTypeInMenu.MOREGAMES:
				
				function = delegate()
				{
					return GameSettings.SHOW_MOREGAMES_AFTER_GAMEPLAY;
				};
				
				break;
			
			case NotificationTypeInMenu.ONLOW_TIMESHIFT:
				
				function = delegate()
				{
					// Shows when a video can be offered or video checking is off, and only while
					// the time shift is below 5.
					return (VideoAdsController.IsAnyVideoAvailable || !ResourcesData.videoAccessChecking.value) && TimeControler.timeShift < 5;
				};
				break;
				
			case NotificationTypeInMenu.QUALIFICATION:
				
				function = delegate()
				{
					Season _SeasonQualificated = null;
					
					// Visits every season and consumes every pending qualification notice, not
					// just the first one found.
					LevelsManager.Instance.seasons.ForEach
					(
						s=>{ if(s.NewQualification) { s.ConsumeNotification_Qualification(); _SeasonQualificated = s; } }
					);
						
					if(_SeasonQualificated == null)
						return false;
						
					return true;
				
				};
				
					
				break;
				
			
			case NotificationTypeInMenu.WEAPON:
				
				function = delegate() 
				{
					
					weapon_offset++;
					
					// Shows on the 5th and 20th call of every 51; for example, calls 5, 20, 56 and
					// 71.
					if(weapon_offset%51==5 || weapon_offset%51==20 ) {
						
						return true;
					}
						
						
					return false;
				};
			break;
		}
		
		
		
		
			
		
		// The controller is told when this entry shows; on refusal, Next moves the sequence on.
		if(TurnOnAndBrake
			(
				function
			))
		{
			
			this.gameObject.SetActive(true);
			
			continueMenuControler.SelfEventDisp();
			
			if(this.GameplayEndMenu) GameplayManager.Instance.EndGameplayInterestitialStuff();
		}
		else
		{
		
			continueMenuControler.Next();
		}
	}
	
}
