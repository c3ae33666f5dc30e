/*
 * Logs a ten-bucket histogram of 10000 averages of four uniform values. Each sample adds 0.1, so
 * the buckets sum to about 1000.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalnyRozklad : MonoBehaviour
{
	
	List<float> floats = new List<float>{};
	
	float randomm()
	{
		float sum= 0;
		for(int i = 0; i<4; i++)
		{
			sum+=Random.value;
		}
		
		sum/=4;
		
		return sum;
		
	}
	
	void Start () 
	{
		
		for(int i = 0; i< 10; i++)
			floats.Add(0);
		
		
		for(int i = 0; i<10000;i++ )
		{
			int index  = (int)(randomm()*10);
			floats[index]+=0.1f;
		}
		
		for(int i = 0; i<10;i++ )
		{
			Debug.Log(floats[i]);
		}
		
	}
	
}
