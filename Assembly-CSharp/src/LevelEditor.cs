using UnityEngine;

public class LevelEditor : MonoBehaviour {

	public GameObject levelNumber;

	public GameObject levelLock;

	public GameObject[] stars = new GameObject[3];

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
