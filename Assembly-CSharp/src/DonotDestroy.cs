using UnityEngine;

public class DonotDestroy : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// From Start onward this object is kept across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
