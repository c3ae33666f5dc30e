/*
 * Menu button that flips SoundManager.musicOn when touched and rewrites its label after each flip
 * and on enable.
 */
using UnityEngine;

public class MusicOnOff : MenuButton 
{
	

	void OnEnable()
	{
		SetMode();
	}

	
	void SetMode()
	{
		
		string gameModeText = "MUSIC: ";
		
		if(SoundManager.musicOn)
			gameModeText+="on";
		if(!SoundManager.musicOn)
			gameModeText+="off";
		
	
		
		GetComponent<TextMesh>().text = gameModeText;
	}


	public override void OnTouch ()
	{
		
		SoundManager.musicOn = !SoundManager.musicOn;
			
			
		SetMode();	
			
	}
}
