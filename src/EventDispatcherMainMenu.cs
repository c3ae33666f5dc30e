/*
 * Static show, hide and update events that menu listeners subscribe to, with a lazily found scene
 * instance that raises them.
 */
using UnityEngine;

public class EventDispatcherMainMenu : MonoBehaviour {
	
	
	protected static EventDispatcherMainMenu instance;
	public static int previousID = -1;
	private static int lastId = 0;
	
	public delegate void EventHandler(int id);
	public static event EventHandler Show;
	public static event EventHandler Hide;
	public static event EventHandler Update;	
	
	public static EventDispatcherMainMenu Instance
	{
		get
		{
			if(instance == null)
			{
				instance=(EventDispatcherMainMenu)FindObjectOfType(typeof(EventDispatcherMainMenu));
			}
			return instance;
		}
	}
	
	public void OnShow(int id)
	{
		lastId = id;		
		// Ids below 100 are screens, so the previous one is hidden and the new one recorded: after
		// 2, OnShow(5) hides 2 and then shows 5. Larger ids only show.
		if (id < 100)
		{
			if (Hide!=null)
				Hide(previousID);
		}
		
		if (Show!=null)
			Show (id);
		
		if (id < 100)
		{
			previousID = id;
		}
	}
	
	public void OnHide(int id)
	{
		if (Hide !=null)
			Hide (id);
	}
	
	public void OnUpdate(int id)
	{
		if (Update !=null)
			Update (id);
	}
	
	public static void UpdateScore()
	{
		if (Update !=null)
			Update (111);
	}
	
	public static void UpdateCash()
	{
		if (Update !=null)
			Update (113);
	}
}
