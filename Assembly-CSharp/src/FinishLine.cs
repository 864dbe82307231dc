using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishLine : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	void OnTriggerEnter(Collider Other)
	{

		if (Other.CompareTag ("Bike")) {
			GamePlayUIManager.instance.ShowGameWinALert (name != "OpponentWin");
		}

	}
		



}
