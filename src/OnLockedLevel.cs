/*
 * Menu listener that hides itself on show when the current level's availability equals locked.
 */
using UnityEngine;

public class OnLockedLevel :MenuObjectListener
{
	public bool locked = false;
	
	void Awake()
	{
		superId = 666;
		
		GetIdFromCamera();
		
		EventDispatcherMainMenu.Show+=Show;
		EventDispatcherMainMenu.Hide+=Hide;
		
	}
	
	public override void OnShow ()
	{
		if(LevelsManager.CurrentLevel.Available == locked )
			Hide(id);
	}
}
