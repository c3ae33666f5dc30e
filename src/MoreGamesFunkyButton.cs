/*
 * Drives a button that shows a more-games slideshow, shows a single new-game icon, or hides
 * itself. StateGoal is the target state. Update passes it to ChangeState every frame, and
 * ChangeState swaps the slide list, scale and texture when stateCurrent differs. ForcedChangeState
 * clears stateCurrent so the switch also reruns for the same state. After each switch, the
 * countdown in time moves the child T through three phases: hidden while time is above 1, a scale
 * pop while time falls to 0, then a slideshow stepping every slideIntervalTime seconds. A static
 * download event and OnEnable pick the state from session and gameplay counts and a random roll.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class MoreGamesFunkyButton : MonoBehaviour
{
	public Transform T;
	
	/// <summary>
	/// Animation countdown: ChangeState sets it to 1+delay/speed, and Update lowers it by speed per
	/// second.
	/// </summary>
	float time=1;
	public float speed = 1;
	public float delay = 1;
	public float hill = 10;
	
	public ButtonWithDelegate button;
	
	float slide_time=0;
	public float slideIntervalTime=0;

	/// <summary>
	/// -1 is hidden, 0 is waiting, 1 is the pop-in and 2 is the slideshow; starting at -2 makes the
	/// first ChangeAnimationState call run its setup.
	/// </summary>
	int current_animation_state  = -2;
	
	
	public Texture texture;
	public GameObject NewGameObject;
	
	Action ShowMoreGames;
	Action ShowNewGame;
	
	List<Transform> SlideShowObjects = new List<Transform>();
	public List<Transform> NewGameObjects = new List<Transform>();
	public List<Transform> MoreGamesObjects = new List<Transform>();
	
	int current_slide = -2;
	
	public State StateGoal = State.NONE;
	State stateCurrent = State.UNSET;
	
	public enum State
	{
		MOREGAMES,
		NEWGAME,
		NONE,
		UNSET
	}
	
	/// <summary>
	/// Static, so it is shared by all instances; it is set when a download succeeds and lets
	/// OnEnable roll the new-game offer again.
	/// </summary>
	static bool moreGamesPossibility = false;
	
	public void SetupMoreGames(Action OnClickAction, bool setup_state = true)
	{		
		ShowMoreGames = OnClickAction;
		
		if(setup_state)
			{
				
				// Also loads the new-game icon and link, which forces NEWGAME for a moment before
				// the state becomes MOREGAMES.
				SetupNewGame(MoreGamesController.instance.gameIcon, MoreGamesController.instance.link);
				
				ForcedChangeState(State.MOREGAMES);
			}
	}
	
	
	public void SetupNewGame(Texture texture, string url, bool setup_state = true)
	{		
		this.texture = texture;
		
		ShowNewGame = delegate() 
		{
			Application.OpenURL(url);
		};
		
		if(setup_state)
			ForcedChangeState(State.NEWGAME);
	}
	
	public void TurnOff()
	{
		ForcedChangeState(State.NONE);
	}
	
	void RefreshTexture()
	{
		NewGameObject.renderer.material.SetTexture("_MainTex", texture);
	}
	
	/// <summary>
	/// On failure the button is hidden only while sessions are below the minimum. On success, after
	/// at least one gameplay, it shows the new game with the configured probability and hides
	/// otherwise.
	/// </summary>
	void OnDownloadedAction(bool state)
	{
		if(!state)
		{
			if(GameSettings.NUMBER_OF_SESSIONS < ResourcesData.moreGamesButtonMinSession.value)
			{
				ForcedChangeState(State.NONE);
				return;
			}
		}
		else
		{
			moreGamesPossibility = true;
			
			if(GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS > 0)
				if(UnityEngine.Random.value < ResourcesData.moreGamesButtonProbability.value)
							SetupNewGame(MoreGamesController.instance.gameIcon, MoreGamesController.instance.link);
						else
							ForcedChangeState(State.NONE);
		}
	}
	
	void Awake()
	{
		MoreGamesController.MoreGamesDownloaded+=OnDownloadedAction;
		
		ShowMoreGames = delegate() 
		{
			
			Application.OpenURL(MoreGamesController.instance.link);
			
		};
	
		ShowNewGame = delegate() 
		{
			
			Application.OpenURL(MoreGamesController.instance.link);
			
		};
	}
	
	void OnDestroy()
	{
		// The download event is static, so a destroyed button leaves it.
		MoreGamesController.MoreGamesDownloaded-=OnDownloadedAction;
	}
	
	void OnEnable()
	{
		if(StateGoal!= State.MOREGAMES && moreGamesPossibility)
		{
			if(GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS > 0 && UnityEngine.Random.value < ResourcesData.moreGamesButtonProbability.value)
			{
				
				ForcedChangeState(State.NEWGAME);
		
				SetupNewGame(MoreGamesController.instance.gameIcon, MoreGamesController.instance.link);
			}
			else
			{
				ForcedChangeState(State.NONE);
			}
		}
		
		// Reapplies the goal with stateCurrent cleared, so every enable restarts the animation
		// from its delay.
		ForcedChangeState(StateGoal);
		
		button.OnTouchAction+=OnClick;
		
	}
	
	void OnDisable()
	{
		button.OnTouchAction-=OnClick;
	}
	
	void OnClick()
	{
		// Clicks are ignored until T is shown at the start of the pop-in.
		if(!T.gameObject.activeSelf) return;
		
		if(stateCurrent == State.MOREGAMES)
			if(ShowMoreGames == null) Debug.LogError("WTF");
			else ShowMoreGames();
		
		else if(stateCurrent == State.NEWGAME)
			if(ShowNewGame == null) Debug.LogError("WTF");
			else ShowNewGame();
	}
	
	void ForcedChangeState(State newState)
	{
		// Clearing stateCurrent makes ChangeState treat even an unchanged state as new.
		stateCurrent = State.UNSET;
		StateGoal = newState;
		ChangeState(StateGoal);
	}
	
	void ChangeState( State state)
	{
		if(stateCurrent != state)
		{
			current_animation_state = -2;
			// Example: delay 1 and speed 1 give time 2, so Update spends one second hidden and one
			// second scaling in.
			time = 1+(delay) / speed;
			
			if(state == State.MOREGAMES)
			{
				transform.localScale = Vector3.one * 1f;
				
				SlideShowObjects = MoreGamesObjects;
				foreach(Transform slideObject in NewGameObjects)
				{
					slideObject.gameObject.SetActive(false);
				}
				
				ChangeAnimationState(0);
			}
			
			else if(state == State.NEWGAME)
			{
				transform.localScale = Vector3.one * 1.2f;
				
				SlideShowObjects = NewGameObjects;
				foreach(Transform slideObject in MoreGamesObjects)
				{
					slideObject.gameObject.SetActive(false);
				}
				ChangeAnimationState(0);
				RefreshTexture();
			}
			
			else
			{
				// NONE and UNSET only hide T; the slide objects keep their active flags.
				ChangeAnimationState(-1);
			}
			
			stateCurrent = state;
		}
		
	}
	
	void ChangeSlide(int slide)
	{
		// Wraps the index, so stepping past the last slide returns to slide 0; an empty
		// SlideShowObjects list makes this modulo throw.
		slide %= SlideShowObjects.Count;
		if(slide!=current_slide)
		{
			int index = 0;
			foreach(Transform slideObject in SlideShowObjects)
			{
				
				slideObject.gameObject.SetActive(index==slide);
				
				index+=1;
			}
			
			
			
		}
		
		current_slide = slide;
	}
	
	void ChangeAnimationState(int state)
	{
		if(state != current_animation_state)
		{
			// Entering a state below 1 hides T. Entering 1 rewinds the slideshow to its first
			// slide and shows T at zero scale for the pop-in.
			if(state<1)
			{
				T.gameObject.SetActive(false);
				T.localScale = Vector3.zero;
			}
			else if (state == 1)
			{
				current_slide = -2;
				slide_time = 0;
				ChangeSlide(0);
				T.gameObject.SetActive(true);
				T.localScale = Vector3.zero;
			}
		}
		
		current_animation_state = state;
		
		if(current_animation_state == 1)
		{
			// With progress p = 1-time running from 0 to 1 in this phase, the scale is hill times
			// SmoothHill(p) plus SmoothEnd01(p).
			T.localScale = Vector3.one*(hill*Stuff.MathfUtilities.SmoothHill(1-time) + Stuff.MathfUtilities.SmoothEnd01(1-time));
		}
		
		if(current_animation_state == 2)
		{
			
			// This runs once per Update while in phase 2, so slide_time counts real seconds.
			slide_time += Time.deltaTime;
			
			if(slide_time>slideIntervalTime)
			{
				ChangeSlide(current_slide+1);
				slide_time=0;
			}
		}
	}
	
	void Update ()
	{
		// ChangeState returns at once when the goal already matches, so calling it every frame
		// only acts on changes.
		ChangeState(StateGoal);
		
		// Hidden states stop the countdown altogether.
		if(current_animation_state<0) return;
		
		if(time>1)
		{
			time-=Time.deltaTime*speed;
			ChangeAnimationState(0);
		}
		else if(time> 0)
		{
			time-=Time.deltaTime*speed;
			ChangeAnimationState(1);
			
		}
		else
		{
			ChangeAnimationState(2);
		}
	}
}
