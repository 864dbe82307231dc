using UnityEngine;

public class Initializer : MonoBehaviour {
	public GameObject mainParent;
	// Use this for initialization
	void Awake ()
	{
		// Removes any earlier MainParent so it does not remain beside the copy made in Start.
		if (GameObject.Find("MainParent")) {
			Destroy(GameObject.Find("MainParent").gameObject);
		}

	}
	
	void Start()
	{
		GameObject obj = Instantiate(mainParent);
		obj.name = "MainParent";
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
