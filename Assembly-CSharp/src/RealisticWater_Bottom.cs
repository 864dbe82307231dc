/*
 * Scrolls like RealisticWater with faster default speeds, and also tiles both textures by scale
 * once at Start.
 */
using UnityEngine;

public class RealisticWater_Bottom : MonoBehaviour {

	public float scrollSpeedX = 0.007f;
	public float scrollSpeedY = 0.007f;
	/// <summary>
	/// Tiling on both axes; 2 repeats each texture twice across the surface.
	/// </summary>
	public float scale = 2f;

	void Start ()
	{
		(this.GetComponent<Renderer>()).material.SetTextureScale("_MainTex", new Vector2(scale,scale));
		(this.GetComponent<Renderer>()).material.SetTextureScale("_BumpMap", new Vector2(scale,scale));
	}

	void FixedUpdate () 
	{
		// At Time.time 10 with speed 0.007, both offsets are 0.07.
		float offset1 = Time.time * scrollSpeedX;
		float offset2 = Time.time * scrollSpeedY;

		this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset1, offset2));
		this.GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(offset1, offset2));
		
	}
}
