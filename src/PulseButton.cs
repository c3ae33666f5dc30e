/*
 * Pulses the material alpha and the scale on sine waves, keeping the color read in Awake.
 */
using UnityEngine;

public class PulseButton : MonoBehaviour 
{

	public float offset = 0;
	public float r,g,b;
	
	
	void Awake()
	{
		Color color = renderer.material.GetColor("_Color");
		r = color.r;
		g = color.g;
		b = color.b;
		
		
	}
	// Update is called once per frame
	void Update () 
	{
		float alpha = 0.5f*(Mathf.Sin(3.14f*Time.time)+1);
		
		float scale = 0.5f*(Mathf.Sin(offset+3.14f*Time.time)+1);
		
		renderer.material.SetColor("_Color", new Color(r,g,b, alpha) );
		
		
		// The scale ranges from 0.9 to 1.2; offset shifts its phase against the alpha.
		transform.localScale = (scale*0.3f+0.9f)*Vector3.one;
	}
}
