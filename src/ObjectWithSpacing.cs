/*
 * Holds editable up and down spacing values; its edit-mode Update does nothing.
 */
using UnityEngine;
using Stuff;

[ExecuteInEditMode]
public class ObjectWithSpacing : MonoBehaviour
{
	
	public float up =0;
	public float down = 0;
	
	
	void Update ()
	{
	}
}
