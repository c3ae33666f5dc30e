/*
 * Hides the listed objects whenever it is enabled and shows them again when touched.
 */
using UnityEngine;

public class OnEnableHide : MenuButton
{
	public GameObject[] toShow;
	
	void OnEnable()
	{
		foreach(GameObject g  in toShow)
		{
			g.SetActive(false);
		}
	}

	public override void OnTouch ()
	{
		foreach(GameObject g  in toShow)
		{
			g.SetActive(true);
		}
	}
}
