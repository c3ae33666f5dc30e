/*
 * Moves the object in a sawtooth along its starting forward direction, sweeping range units
 * centred on its start.
 */
using UnityEngine;

public class PlaneFly : MonoBehaviour
{
	public float speed = 1000;
	public float range = 10;
	
	Vector3 startPosition;
	Vector3 direction;
	
	void Start () 
	{
		startPosition = transform.localPosition;
		direction = transform.forward;
		Update();
	}
	
	
	void Update () 
	{
		float value = Time.time*speed;
		// Keeps only the fractional part, so speed is the number of sweeps per second.
		value -=(int)value; 
		
		transform.localPosition = startPosition + direction*(value*range  - range/2);
	}
}
