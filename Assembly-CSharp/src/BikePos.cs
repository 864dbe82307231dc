using UnityEngine;

public class BikePos : MonoBehaviour {

	public Transform bike;

	public static BikePos instance;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		transform.rotation = Quaternion.Euler (new Vector3 (0, 35f, 0));
	}

	// Update is called once per frame
	void Update ()
	{
		if (bike != null) {
			// Trails the bike by a fixed 6 units along world x, and does nothing until a bike is
			// assigned.
			transform.position = bike.position + new Vector3 (6f, 0f, 0f);
		}
	
	}
}
