using UnityEngine;

public class TyreRotator : MonoBehaviour {
	public int speed;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		// Turns speed degrees every frame, so the spin rate follows the frame rate.
		transform.Rotate (transform.forward * speed);
	
	}
}
