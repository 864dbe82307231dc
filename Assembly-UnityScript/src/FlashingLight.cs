/*
 * Flickers a light: each physics step turns it off with about a 10% chance and on otherwise.
 */
using UnityEngine;

[System.Serializable]
public class FlashingLight : MonoBehaviour {

	
	
	
	public Light a;
	
	public virtual void Start () {
		
	}
	
	public virtual void FixedUpdate () {
		float f= Random.value;
		if(f>0.9f)
			a.enabled = false;
		else
			a.enabled = true;
	}public virtual void Main(){a.enabled = (false);}
}
