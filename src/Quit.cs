using UnityEngine;

public class Quit : MenuButton 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void OnTouch ()
	{
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
	
}
