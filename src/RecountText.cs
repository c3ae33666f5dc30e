/*
 * Counts the displayed number toward goal step by step, redrawing the text on change; Run restarts
 * the count from zero.
 */
using UnityEngine;

public class RecountText : MonoBehaviour 
{
	public int current =0;
	public int goal=0;
	
	public TextMesh text;

	public float time = 0;
	public float speed = 5;
	
	bool pendingUpdate = true;
	
	public void Run()
	{
		current =0;
		UpdateText();
		time = 0;
		speed = goal/2;
	}
	
	void OnEnable()
	{
		text = GetComponent<TextMesh>();
	}
	
	void UpdateText()
	{
		text.text = current.ToString();
		
	}
	
	void Update() 
	{ 
		time = 0; 
		while(current != goal) 
		{ 
			if(time>speed) break; 
			// Each step adds the frame rate to time, so a frame takes floor(speed/fps)+1 steps;
			// for example, speed 100 at 60 fps gives two.
			time+= 1f/Time.deltaTime; 
			if(current< goal) 
				current++; 
			else 
				current--; 
			
			pendingUpdate = true; } 
			if(pendingUpdate) 
			{ 
				UpdateText(); 
				pendingUpdate=false; 
			} 
		
	}

	
	
}
