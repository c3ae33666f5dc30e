/*
 * Swings the local position, the rotation, or both between two endpoints.
 */
using UnityEngine;

public class Oscilate : MonoBehaviour
{
	public bool rotation;
	public Vector3 from;
	public Vector3 to;
	public Vector3 rotationFrom;
	public Vector3 rotationTo;
	
	public bool position=true;
	
	public float t = 1;
	
	void Start ()
	{
		
	}
	
	void Update () 
	{
		// Eases from 0 to 1 and back on a sine; a full cycle takes 2/t seconds, so t of 1 gives 2
		// seconds.
		float time = 0.5f*(1+Mathf.Sin(Time.time*3.14f*t)); 
			
		if(position)
			transform.localPosition = Vector3.Lerp(from, to, time );
		
		if(rotation)
			transform.localRotation = Quaternion.Slerp( Quaternion.Euler(rotationFrom), Quaternion.Euler(rotationTo), time );
	}
}
