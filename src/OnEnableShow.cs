/*
 * Activates the listed objects on enable. When alsoHide is set, it deactivates them on disable,
 * skipping destroyed entries.
 */
using UnityEngine;

public class OnEnableShow : MonoBehaviour
{
	
	public GameObject[] ObjectsToShow;
	void OnEnable()
	{
		foreach(GameObject g  in ObjectsToShow)
		{
			g.SetActive(true);
		}
	}
	
	public bool alsoHide = false;
	void OnDisable()
	{
		if(alsoHide)
		{
			
			foreach(GameObject g  in ObjectsToShow)
			{
			if(g!=null)
				g.SetActive(false);
			}
		}
	}
}
