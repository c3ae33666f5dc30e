/*
 * Menu button that plays the attached audio source when touched.
 */
using UnityEngine;

public class PlayFart : MenuButton
{

	public AudioSource source;

	void Start ()
	{
	
		source = GetComponent<AudioSource>();
		
	}

	public override void OnTouch ()
	{
		
		
		Debug.Log("FDSFP");
		
		source.Play();
	}
}
