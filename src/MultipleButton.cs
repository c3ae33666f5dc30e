/*
 * Passes one touch on to each of functionButtons, in array order.
 */
using UnityEngine;

public class MultipleButton : MenuButton
{
	public MenuButton[] functionButtons;
	
    public override void OnTouch()
    {
		foreach(MenuButton m in functionButtons)
		{
			m.OnTouch();
		}
    }
}
