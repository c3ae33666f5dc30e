/*
 * Picks a graphics level and sets particle emission to match. Start turns high quality on or off
 * by system memory, loads the stored mode and applies it. In auto mode, Update also moves gfx_high
 * with the smoothed frame time and reapplies the settings every frame. The static flags are shared
 * for other code to read.
 */
using UnityEngine;
using Stuff;
public class PerformaceCheck : SingletonBehaviour<PerformaceCheck>
{
	public static bool gfx_high = true;
	public static bool gfx_ultra = false;
	
	public static bool ovverdrived_high = false;
	public static bool ovverdrived_ultra = false;
	
	void Start ()
	{
				if(SystemInfo.systemMemorySize<512)
				{
					gfx_high=false;
				}

				else
				{
					gfx_high=true;
				}
				
				Load();
				
				ChangeMode();
	}
	
	
	public ParticleEmitter particleEmiter;
	
	public static void Save()
	{
		PlayerPrefs.SetInt("GFXMode", id);
	}
	
	public static void Load()
	{
		id = PlayerPrefs.GetInt("GFXMode", 0);
	}
	
	/// <summary>
	/// 0 means auto, 2 forces high and 3 forces ultra; any other value turns both off.
	/// </summary>
	public static int id =0;
	
	public static bool auto = false;
	
	
	public void ChangeMode()
	{
		auto =  id == 0; 
		ovverdrived_high =  id == 2;
		ovverdrived_ultra = id == 3;
		
		if(auto)
		{

		}
		else
		{
			// Manual modes overwrite both flags; in auto mode gfx_high stays as Update left it and
			// gfx_ultra keeps its last value.
			gfx_high = ovverdrived_high;
			gfx_ultra = ovverdrived_ultra;
		}
		
		if(gfx_ultra)
		{
			particleEmiter.minEmission = 40; 
			particleEmiter.maxEmission = 60; 
			particleEmiter.minEnergy = 0.5f; 
			particleEmiter.maxEnergy = 1f; 
		}
		else if(gfx_high)
		{
			particleEmiter.minEmission = 20; 
			particleEmiter.maxEmission = 40; 
			particleEmiter.minEnergy = 0.5f; 
			particleEmiter.maxEnergy = 1f; 
		}
		else
		{
			particleEmiter.minEmission = 0; 
			particleEmiter.maxEmission = 0; 
			particleEmiter.minEnergy = 0; 
			particleEmiter.maxEnergy = 0;
		}
		
	}
	
	float smooth_performace_rate = 0.05f;
	
	
	float inverse_attempts = 1;
	
	void Update()
	{
		if( !auto ) return;
		
		// The smoothed frame time rises slowly when frames get slower and falls quickly when they
		// speed up.
		float delta = (smooth_performace_rate < Time.deltaTime) ? 0.25f : 2f;
		
		delta *=inverse_attempts;
		
		smooth_performace_rate = Mathf.Lerp(smooth_performace_rate, Time.deltaTime , delta*Time.deltaTime );
			
		
		// Above 45 ms smoothed, quality drops; below 40 ms it returns if memory allows. The gap
		// between the two thresholds prevents flicker. Each drop halves inverse_attempts, which
		// slows later smoothing, and each return adds 0.1.
		if(gfx_high && smooth_performace_rate > 0.045f)
		{
			
			gfx_high = false;
			
			inverse_attempts *= 0.5f;
			
			
			inverse_attempts = Mathf.Clamp(inverse_attempts, 0.01f,1f);
			
		}
		else if((!gfx_high) && smooth_performace_rate < 0.04 && SystemInfo.systemMemorySize>=512 )
		{
			
			gfx_high = true;

			inverse_attempts +=0.1f;
			
			inverse_attempts = Mathf.Clamp(inverse_attempts, 0.01f,1f);
		}
		
		
		
		
		
		ChangeMode();
	}
	
	
}
