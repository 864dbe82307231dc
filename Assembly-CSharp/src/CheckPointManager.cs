/*
 * Marks the checkpoint cleared and stores its spawn point as the respawn position when the
 * collider named "body trigger" enters. On the first such exit it plays the checkpoint sound and
 * the fuel station animation.
 */
using UnityEngine;

public class CheckPointManager : MonoBehaviour {
	public GameObject fuelStationStand;

	int count;

	public Transform checkPointSpawnPoint;

	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider Other)
	{  
		if (Other.GetComponent<Collider>().name == "body trigger") {
			GameManager.instance.isCheckPointCleard = true;
			GameManager.newBikePos = checkPointSpawnPoint.position;
		}
	}

	void OnTriggerExit (Collider Other)
	{
		// count is only ever incremented, so the sound and animation fire once per instance.
		if (count == 0 && Other.GetComponent<Collider>().name == "body trigger") {
			SoundManger.instance.PlayCheckPointSound ();
			fuelStationStand.transform.GetComponent<Animation> ().Play ();
			count++;
		}
		
	}
}
