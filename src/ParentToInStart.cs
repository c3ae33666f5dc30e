/*
 * Reparents this object under the given transform when it starts.
 */
using UnityEngine;

public class ParentToInStart : MonoBehaviour
{
	public Transform parent;
	
	void Start ()
	{
		 transform.parent = parent;
	}
}
