/*
 * On trigger entry, grants extra time and deactivates the parent object.
 */
using UnityEngine;

public class Pumpkin : MonoBehaviour 
{

	void OnTriggerEnter(Collider other)
	{
		TimeControler.ConsumeExtraTime(true);
		
		transform.parent.gameObject.SetActive(false);
	}	
	
}
