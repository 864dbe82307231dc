/*
 * In challenge mode, a "Player"-tagged collider clears the checkpoint and may move the shared
 * respawn marker forward. The first exit plays the fuel station animation once.
 */
using UnityEngine;

public class CheckPointManagerMP : MonoBehaviour {
	public GameObject fuelStationStand;

	int count;

	public Transform respawnPoint;
	// Use this for initialization
	void Start ()
	{
	

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider Other)
	{  

		if (Other.tag == "Player") {
			print ("CheckPoint");
			GameManager.instance.isCheckPointCleard = true;

			// The marker is replaced only by a checkpoint further along x, so revisiting an
			// earlier checkpoint never moves the respawn back.
			if(GameManager.newBikePosObj.transform.position.x < respawnPoint.gameObject.transform.position.x)
			{
				GameManager.newBikePosObj = respawnPoint.gameObject;
				// GenrateNewBike reads this tag to choose how to place the respawned bike.
				GameManager.newBikePosObj.tag = gameObject.tag;
			}
		}
	}

	void OnTriggerExit (Collider Other)
	{
		if (count == 0 && Other.tag == "Player") {
			if(fuelStationStand != null)
			{
			fuelStationStand.transform.GetComponent<Animation> ().Play ();
			}
			count++;
		}

	}
}
