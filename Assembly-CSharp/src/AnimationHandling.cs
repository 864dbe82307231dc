/*
 * Plays a looping riding animation on this object's Animation component and, when
 * leftRightAnimation is set, layers additive left and right lean clips whose pose follows steering
 * input every frame. SetAnimation runs from both Start and OnEnable, so re-enabling the object
 * rebuilds the clip setup and restarts RIDING from the initial speed.
 */
using UnityEngine;

public class AnimationHandling : MonoBehaviour {

	public bool leftRightAnimation;

	private Animation anim;
	private AnimationState leanLeft;
	private AnimationState leanRight;

	private float forwardSteer;
	private float inputSteer;
	private float duration;
	private float forwardAnimTime;
	private float backwardAnimTime;
	private float forwardAnimValue;
	private float backwardAnimValue;
	private float animationSpeed;
	private int dir;
	private float initialAnimSpeed;
	private float MAX_ANIMATION_SPEED;
	private float accel;
	private float timeAccel;
	private Vector3 localVel;

	public bool ridingAnimation = true;

	void Start () {
		SetAnimation();
	}

	void OnEnable() {
		SetAnimation();
	}

	void SetAnimation() {

		anim = GetComponent<Animation>();

		// The lean clips sit on layer 10, above RIDING, and blend additively so they bend the
		// riding pose rather than replace it; ClampForever keeps them holding whatever normalized
		// time Update assigns.
		if (leftRightAnimation) {
			leanLeft = anim["LEFT"];
			leanRight = anim["RIGHT"];

			leanLeft.layer = 10;
			leanRight.layer = 10;
			leanLeft.blendMode = AnimationBlendMode.Additive;
			leanRight.blendMode = AnimationBlendMode.Additive;
			leanLeft.wrapMode = WrapMode.ClampForever;
			leanRight.wrapMode = WrapMode.ClampForever;

			leanRight.enabled = true;
			leanLeft.enabled = true;

			leanRight.weight = 10f;
			leanLeft.weight = 10f;
		}

		MAX_ANIMATION_SPEED = 3f;
		initialAnimSpeed = 0.5f;
		accel = 0.1f;
		timeAccel = 4f;
		animationSpeed = initialAnimSpeed;

		// RIDING loops at half speed.
		anim["RIDING"].speed = initialAnimSpeed;
		anim["RIDING"].wrapMode = WrapMode.Loop;
		anim.Play("RIDING");
	}

	void FixedUpdate () {

	}

	void Update () {

		// Mobile steering comes from accelerometer tilt scaled by 1.25; other platforms use the
		// bike controller's horizontal input scaled by 1.5.
		if(Application.isMobilePlatform) {
			inputSteer = Input.acceleration.x * 1.25f;
		} else {
			inputSteer = BikeController.instance.inputXValue * 1.5f;
		}

		if (leftRightAnimation) {
			// The clips act as poses scrubbed by normalized time: a steer of 0.4 sets LEFT to 0.4
			// and RIGHT to -0.4, so one side leans in while the other gets the mirrored value.
			leanLeft.normalizedTime = inputSteer;
			leanRight.normalizedTime = -inputSteer;
		}

	}
}
