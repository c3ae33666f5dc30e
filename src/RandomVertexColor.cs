/*
 * In the editor, bakes Perlin-noise vertex colors into the shared mesh when refresh is ticked or
 * the color count no longer matches the vertex count. In play mode, Start only reapplies the
 * stored colors.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomVertexColor : MonoBehaviour {

	public bool refresh;
	
	[HideInInspector]
	public MeshFilter mf;
	
	[HideInInspector]
	public Mesh mesh;
	
	public float fractal;
	
	[HideInInspector]
	public Color[] colors = new Color[10];
	public Color color_mid;
		
	public float noise_scale = 0.1f;
	public float noise_magnitude_offset = 0.1f;
	
	void Start ()
	{
		mf = GetComponent<MeshFilter>();
		mf.sharedMesh.colors = colors;
	}
	
	void Update ()
	{
		if(!Application.isPlaying)
		{	
			mf = GetComponent<MeshFilter>();
			if(refresh || colors == null || colors.Length!=mf.sharedMesh.vertices.Length)
			{
				refresh = false;
				colors = new Color[mf.mesh.vertices.Length];
				
				
				float perlin = 0;
				
				int n = mf.mesh.vertices.Length;
				
				for(int i = 0; i< n  ; i++)
				{
					// Blends a base noise octave with one at four times the frequency, weighted by
					// fractal, then adds an offset.
					perlin = noise_magnitude_offset +( 
														(1-fractal)*Stuff.MathfUtilities.PerlinNoise3d(noise_scale*mf.mesh.vertices[i]).magnitude +
														fractal*Stuff.MathfUtilities.PerlinNoise3d(4f*noise_scale*mf.mesh.vertices[i]).magnitude 
													);
					
					// Values from 0 to 0.5 fade from white to color_mid, and from 0.5 to 1 fade
					// from color_mid to black; 0.75 lands halfway to black.
					if(perlin < 0.5)
					{
						colors[i] = Color.Lerp(Color.white, color_mid, perlin*2);
					}
					else
					{
						colors[i] = Color.Lerp(color_mid,   Color.black,  (perlin-0.5f)*2 );
					}
					
				}
					
				
				mf.sharedMesh.colors=colors;
				
			}	
		}
		
	}
}
