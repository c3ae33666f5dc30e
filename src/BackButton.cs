/*
 * On touch, this menu button calls the main menu manager's Back.
 */
using UnityEngine;

public class BackButton : MenuButton 
{
	void Start () 
	{
	
	}
	
	void Update () 
    {
	
	}

    public override void OnTouch()
    {
        MainMenuManager.Instance.Back();
    }
}
