/*
 * Scene singleton that picks the game mode from the active scene name, additively loads
 * "MPEssentials" for challenge mode, and spawns the selected bike. Respawn data lives in statics:
 * newBikePos, the marker object newBikePosObj (which checkpoints move and retag) and the saved z
 * depth. Start refreshes newBikePos and the z depth only when BikeController.crashed is false.
 * GenrateNewBike swaps oldBike for a fresh instance and points BikePos at it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


using System;


public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public GameObject[] Bike;

	public static Vector3 newBikePos;
	public bool isCheckPointCleard;

	public GameObject oldBike;
	private static float actualCameraFOV;

	public static GameObject newBikePosObj;

	int selectedBike;

	[HideInInspector]
	public enum GameType{
		racing,
		endless,
		Challenge
	}

	public static GameType gameType;

	private static float actaulZPos;
	

	void Awake()
	{
		string levelName = SceneManager.GetActiveScene ().name;

		instance = this;

		// "MP" is tested first, so a name containing both "MP" and "Endless" counts as Challenge.
		if (levelName.Contains ("MP")) {

			gameType = GameType.Challenge;
		} else if (levelName.Contains ("Endless")) {
			gameType = GameType.endless;
		} else {
			gameType = GameType.racing;
		}


		if (gameType == GameType.Challenge) {
			SceneManager.LoadScene ("MPEssentials", LoadSceneMode.Additive);
		}

        // A new marker is created on every Awake; checkpoints may later replace this reference
        // with their own respawn points.
        newBikePosObj = new GameObject("newBikePosObj");

		Application.targetFrameRate = 60;
	}
	// Use this for initialization
	void Start () {

		// After a crash the stored position and z depth are kept, so the respawn does not reset to
		// the scene's starting bike.
		if (!BikeController.crashed) {
			newBikePos = oldBike.transform.position;
			BikeController.crashed = false;

			newBikePosObj.transform.position = oldBike.transform.position;

            actaulZPos = newBikePosObj.transform.localPosition.z;
		}

		actualCameraFOV = Camera.main.fieldOfView;

        GenrateNewBike ();

	}

    // Update is called once per frame
    void Update ()
    {
    }

	/// <summary>
	/// Spawns the selected bike prefab at newBikePos, or in challenge mode after a crash at a point
	/// chosen by the marker's tag. The z is always the saved depth. It then destroys the old bike.
	/// </summary>
	public void GenrateNewBike ()
    {
        GameObject newbike;

        Vector3 bikeStartPos = new Vector3(0,0,0);
        Vector3 newPos = newBikePos;

        if ( BikeController.crashed && (gameType == GameType.Challenge)) {

			if(newBikePosObj.tag == "respawnCP"){
				bikeStartPos = newBikePosObj.transform.position;
			}
			else if(newBikePosObj.tag == "CheckPoint"){
				// The bike restarts at the further x. Example: a crash at x 120 with the
				// checkpoint at 80 gives x 120 with the checkpoint's y and z.
				if(BikeController.currentPlayerXPos < newBikePosObj.transform.position.x){
					bikeStartPos = newBikePosObj.transform.position;
				}
				else{
					bikeStartPos = new Vector3(BikeController.currentPlayerXPos,newBikePosObj.transform.position.y,newBikePosObj.transform.position.z);
				}
			}
			else{
				bikeStartPos = BikeController.plrStartingPos;
			}

			// Lifted 1 unit above the chosen point.
			newPos = new Vector3(bikeStartPos.x,bikeStartPos.y+1f,bikeStartPos.z);
		}

		Camera.main.fieldOfView = actualCameraFOV;

		newbike = Instantiate (Bike [BikeSelection.selectedItem],new Vector3(newPos.x,newPos.y,actaulZPos), Quaternion.identity);

		BikeController.isControllable = true;
		Destroy (oldBike);
		BikeController.isControllable = true;

		oldBike = newbike;

		// BikePos follows the new bike's child at index 2.
		BikePos.instance.bike = newbike.transform.GetChild (2).transform;



	}

	public void OnApplicationPause(){

	}

}
