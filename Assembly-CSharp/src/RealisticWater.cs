/*
 * Scrolls the main and normal-map textures diagonally over time to animate a water surface.
 */
using UnityEngine;

public class RealisticWater : MonoBehaviour {

	public float scrollSpeedX = 0.005f;
	public float scrollSpeedY = 0.005f;
	
	void Start ()
	{
		
	}

	void FixedUpdate () 
	{
		// The offset comes from Time.time, not a running sum, so 100 s at 0.005 gives 0.5 whatever
		// the step count.
		float offset1 = Time.time * scrollSpeedX;
		float offset2 = Time.time * scrollSpeedY;

		this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset1, offset2));
		this.GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(offset1, offset2));
		
	}
}
