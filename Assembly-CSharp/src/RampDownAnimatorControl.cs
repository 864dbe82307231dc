using UnityEngine;
using RootMotion.FinalIK;

public class RampDownAnimatorControl : MonoBehaviour {

	public GameObject rampDown;
	int count;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider collider)
	{
		
		// The animation plays only on the first contact, whether trigger or collision. count keeps
		// rising after that.
		if (count == 0) {
			rampDown.transform.GetComponent<Animation> ().Play();
		}

		count++;


	}

	void OnCollisionEnter(Collision colision)
	{

		if (count == 0) {
			rampDown.transform.GetComponent<Animation> ().Play();
		}

		count++;


	}


}
