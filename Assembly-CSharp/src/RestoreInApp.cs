using UnityEngine;

public class RestoreInApp : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Only logs the request.
	/// </summary>
	public void onRestorePurchses(){
		print ("Restore Request...");
	}
}
