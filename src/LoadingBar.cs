/*
 * Tints the material from the inspector color once, then each frame sends the shader a matrix that
 * rotates about the point (0.5,0.5,0.5) around the z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {

	
	public Color color;
	// Use this for initialization
	void Start () {
		renderer.material.SetColor("_TintColor", color);
	}
	
	
	public float rotateSpeed = 60;
	void Update()
	{
		
		Vector3 offset = Vector3.one*0.5f;
		
		Quaternion q = Quaternion.Euler(0,0,Time.time*rotateSpeed);
		
		Matrix4x4 m  = Matrix4x4.TRS(Vector3.zero , q, Vector3.one);
		
		Matrix4x4 m0A  = Matrix4x4.TRS(-offset , Quaternion.identity, Vector3.one);
		Matrix4x4 m0B  = Matrix4x4.TRS(offset , Quaternion.identity, Vector3.one);
		
		// Read right to left: shift the center to the origin, rotate, then shift back.
		renderer.material.SetMatrix("_Rotation", m0B*m*m0A);
	}
}
