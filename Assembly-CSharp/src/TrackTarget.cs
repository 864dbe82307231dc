using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Moves each progress indicator along its bar in proportion to how far its rider has travelled
/// along the x axis. An indicator moves only while its Reached flag is 0.
/// </summary>
public class TrackTarget : MonoBehaviour {

	/// <summary>
	/// Holds player track distance bar component.
	/// </summary>
	public RectTransform playerPathLength;

	/// <summary>
	/// Holds opponent track distance bar component.
	/// </summary>
	public RectTransform opponentPathLength;

	/// <summary>
	/// Holds player track distance indicator component.
	/// </summary>
	public RectTransform playerPathIndicator;

	/// <summary>
	/// Holds opponent track distance indicator component.
	/// </summary>
	public RectTransform opponentPathIndicator;

	/// <summary>
	/// Holds the opponent dot image on track distance bar
	/// </summary>
	public RawImage opponentTrackerImage;

	/// <summary>
	/// Holds the track length width of associated track distance bar.
	/// </summary>
	private float length;

    /// <summary>
    /// Holds the track distance of different levels.
    /// </summary>
    public float[] lenghts;
	
	/// <summary>
	/// Holds the distance ratio between player track distance indicator.
	/// </summary>
	private float plrDistanceRatio;

	/// <summary>
	/// Holds the distance ratio between oppenent track distance indicator.
	/// </summary>
	private float oppDistanceRatio;

	/// <summary>
	/// Holds the distance to be travelled by track indicators
	/// </summary>
	private float targetDistance;

	/// <summary>
	/// Holds the local position of track indicators
	/// </summary>
	private float posX;

	/// <summary>
	/// Holds the player transform
	/// </summary>
	[HideInInspector]
	public Transform targetPlayer;

	/// <summary>
	/// Holds the opponent transform
	/// </summary>
	[HideInInspector]
	public Transform targetOpponent;

	/// <summary>
	/// Static instance of TrackTarget which allows it to be accessed by any other script.
	/// </summary>
	public static TrackTarget instance;

	private float opponentXPos;
	private float playerXPos;
	/// <summary>
	/// 1 keeps the player indicator still and 0 lets it track. The flag is cleared only by
	/// StartIndicatorTrackAfterDelay.
	/// </summary>
	private int playerReached;
	private int opponentReached;
	private float playerLastXPos;
	/// <summary>
	/// Becomes true after the first SetPlayer call, so later calls keep the player indicator where
	/// it is.
	/// </summary>
	private bool isFirstTime;
	
	void Awake () {
		//Set instance.
		instance = this;
	}

	void Start () {
		// Both indicators start frozen until a setter's delayed coroutine releases them.
		playerReached = 1;
		opponentReached = 1;
		//Get track length width from associated track distance bar and calculate ratio.
		length = playerPathLength.transform.GetComponent<RectTransform>().rect.width;
		// The indicator can travel the bar width minus its own width. For example, a 400 wide bar
		// and a 20 wide indicator give 380.
		targetDistance = length - playerPathIndicator.rect.width;
		// selectedLevel is 1-based, so lenghts needs one entry per level. For example, 380 / 1900
		// gives 0.2 bar units per world unit.
		plrDistanceRatio = targetDistance / lenghts[GamePlayUIManager.selectedLevel - 1];
		oppDistanceRatio = plrDistanceRatio;

		//Register to playet replay event.
		RecordingManager.instance.OnPlayerReplayStarted += On_PlayerReplay_Started;
    }

	void Update () {
		if(playerPathIndicator.localPosition.x < targetDistance && targetPlayer != null && playerReached == 0) {
			posX = ((targetPlayer.position.x + playerXPos) * plrDistanceRatio);
			// Negative positions, such as a rider still behind the offset start, leave the
			// indicator where it is.
			if(posX >= 0f) {
				playerPathIndicator.localPosition = new Vector3((targetPlayer.position.x + playerXPos) * plrDistanceRatio, playerPathIndicator.localPosition.y, playerPathIndicator.localPosition.z);
				// Clamp to the end of the bar and freeze, so overshoot never pushes the indicator
				// past the bar.
				if(playerPathIndicator.localPosition.x >= targetDistance) {
					playerPathIndicator.localPosition = new Vector3(targetDistance, playerPathIndicator.localPosition.y, playerPathIndicator.localPosition.z);
					playerReached = 1;
				}
			}
		}

		if(opponentPathIndicator.localPosition.x < targetDistance && targetOpponent != null && opponentReached == 0) {
			// The opponent uses its local position while the player uses world position, so the
			// two offsets are in different spaces.
			posX = ((targetOpponent.localPosition.x + opponentXPos) * oppDistanceRatio);
			if(posX >= 0f) {
				opponentPathIndicator.localPosition = new Vector3((targetOpponent.localPosition.x + opponentXPos) * oppDistanceRatio, opponentPathIndicator.localPosition.y, opponentPathIndicator.localPosition.z);
				if(opponentPathIndicator.localPosition.x >= targetDistance) {
					opponentPathIndicator.localPosition = new Vector3(targetDistance, opponentPathIndicator.localPosition.y, opponentPathIndicator.localPosition.z);
					opponentReached = 1;
				}
			}
		}
	}

	/// <summary>
	/// Sets the opponent transform.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="isReplaying">If set to <c>true</c> is replaying.</param>
	public void SetOpponent(Transform target, bool isReplaying) {
		targetOpponent = target;
		// When replaying, the offset cancels vehicleParentPos so the replay start maps to 0 on the
		// bar.
		opponentXPos = isReplaying ? -BikeController.instance.vehicleParentPos.x : 0.0f;
		opponentPathIndicator.localPosition = new Vector3(0f, opponentPathIndicator.localPosition.y, opponentPathIndicator.localPosition.z);
		if(isReplaying) {
			// During a replay the whole bar spans the distance left from the replay start. For
			// example, 380 / (-(-50) + 150) = 1.9.
			oppDistanceRatio = targetDistance / (-BikeController.instance.vehicleParentPos.x + GhostRecordStruct.oppDistCoveredAfterReplaying);
		}
		// Each call restarts the delay, and the delay clears both flags, so either setter
		// unfreezes both indicators.
		StartCoroutine(StartIndicatorTrackAfterDelay());
	}

	/// <summary>
	/// Sets the player transform.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="isReplaying">If set to <c>true</c> is replaying.</param>
	public void SetPlayer(Transform target, bool isReplaying) {
		targetPlayer = target;
		playerXPos = isReplaying ? -BikeController.instance.vehicleParentPos.x : -BikeController.plrStartingPos.x;
		// Only the first call resets the player indicator to 0.
		if(isFirstTime == false) {
			playerPathIndicator.localPosition = new Vector3(0f, playerPathIndicator.localPosition.y, playerPathIndicator.localPosition.z);
		}

		if(isReplaying) {
			plrDistanceRatio = targetDistance / (-BikeController.instance.vehicleParentPos.x + GhostRecordStruct.plrDistCoveredAfterReplaying);
		}
		StartCoroutine(StartIndicatorTrackAfterDelay());
		isFirstTime = true;
	}

	/// <summary>
	/// A replay freezes both indicators at 0. They resume only after the next setter call and its
	/// delay.
	/// </summary>
	void On_PlayerReplay_Started() {
		opponentReached = 1;
		playerReached = 1;
		opponentPathIndicator.localPosition = new Vector3(0f, opponentPathIndicator.localPosition.y, opponentPathIndicator.localPosition.z);
		playerPathIndicator.localPosition = new Vector3(0f, playerPathIndicator.localPosition.y, playerPathIndicator.localPosition.z);
	}

	IEnumerator StartIndicatorTrackAfterDelay() {
		// Tracking starts 1.2 seconds after a setter call.
		yield return new WaitForSeconds(1.2f);
		playerReached = 0;
		opponentReached = 0;
	}
}
