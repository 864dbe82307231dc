using UnityEngine;
using System.Collections;

/// <summary>
/// Rides the player's bike. It sits on the root of each bike prefab in GameManager.Bike, and the
/// newest bike is the instance. On the ground the right button drives the body forward along x and
/// the left one brakes; in the air the right button turns the bike in the side-view plane, and
/// every full turn scores GIVE_FLIP_SCORE on landing. A crash (crash set by a trigger) shows the
/// ragdoll and, after the UI manager's delay, the lose screen.
/// </summary>
public class BikeController : MonoBehaviour {

	public static BikeController instance;
	public static bool crashed;
	public static bool crash;
	public static bool isControllable;
	public static float currentPlayerXPos;
	public static Vector3 plrStartingPos;

	public Rigidbody body;
	public float speed = 20f;
	public float inAirRotationSpeed = 5f;
	public GameObject winEffect;
	public GameObject[] winEffects;
	public GameObject characterRagdoll;

	[HideInInspector]
	public float inputXValue;
	[HideInInspector]
	public int crashedValue;
	[HideInInspector]
	public Vector3 vehicleParentPos;

	bool isAccelerating;
	bool isBraking;
	bool isTurning;
	bool isGrounded;
	float turnedInAir;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// A respawned bike keeps the starting position of the level's first bike; the new bike
		// itself starts uncrashed.
		if (!crashed) {
			plrStartingPos = body.position;
		}
		crashed = false;
		vehicleParentPos = transform.position;
		RecordHelper.target = body.transform;
		if (TrackTarget.instance != null) {
			TrackTarget.instance.SetPlayer (body.transform, false);
		}
	}

	void Update ()
	{
		if (crash && !crashed) {
			Crash ();
		}
		crash = false;
	}

	void FixedUpdate ()
	{
		currentPlayerXPos = body.position.x;
		if (!isControllable || crashed || !GamePlayUIManager.isGameStart) {
			return;
		}

		Vector3 velocity = body.velocity;
		if (isGrounded) {
			if (isAccelerating) {
				velocity.x = Mathf.Min (velocity.x + speed * Time.deltaTime, speed);
			}
			if (isBraking) {
				velocity.x = Mathf.Max (velocity.x - speed * Time.deltaTime, 0f);
			}
			body.velocity = velocity;
		} else if (isTurning) {
			body.transform.Rotate (new Vector3 (0f, 0f, inAirRotationSpeed));
			turnedInAir += inAirRotationSpeed;
		}
	}

	public void setAccelerate (bool status)
	{
		isAccelerating = status;
		if (status) {
			isTurning = true;
			inputXValue = 1f;
		}
	}

	public void setBrake (bool status)
	{
		isBraking = status;
	}

	public void setleftORright (bool status)
	{
		isTurning = status;
	}

	void OnCollisionEnter (Collision collision)
	{
		if (isGrounded) {
			return;
		}
		isGrounded = true;
		int flips = (int)(Mathf.Abs (turnedInAir) / 360f);
		turnedInAir = 0f;
		if (flips > 0 && !crashed) {
			GamePlayUIManager.score += flips * GamePlayUIManager.GIVE_FLIP_SCORE;
			FlipText.instance.instantiateFlipText (flips > 1 ? flips + "x Flip" : "Flip");
		}
		SoundManger.instance.PlayTireLandSound ();
	}

	void OnCollisionExit (Collision collision)
	{
		isGrounded = false;
		turnedInAir = 0f;
	}

	void Crash ()
	{
		crashed = true;
		isControllable = false;
		characterRagdoll.SetActive (true);
		StartCoroutine (ShowLoseScreen ());
	}

	IEnumerator ShowLoseScreen ()
	{
		yield return new WaitForSeconds (GamePlayUIManager.instance.delayForCrashedAlert);
		GamePlayUIManager.instance.StartCoroutine (GamePlayUIManager.instance.ShowGameLost ());
	}
}
