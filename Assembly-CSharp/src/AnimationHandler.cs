/*
 * Configures a legacy Animation component for a rider: two additive lean clips are set up to be
 * posed by normalized time rather than played, the riding clip loops, and a standing clip plays if
 * one exists. Subclasses read inputSteer and the lean states each frame to drive the pose.
 */
using UnityEngine;

public class AnimationHandler : MonoBehaviour {

	public bool leftRightAnimation;
	public bool ridingAnimation = true;

	public int characterNumber;

	[HideInInspector]
	public float inputSteer;
	[HideInInspector]
	public float MAX_ANIMATION_SPEED;
	[HideInInspector]
	public Animation anim;
	[HideInInspector]
	public AnimationState leanLeft;
	[HideInInspector]
	public AnimationState leanRight;

	[HideInInspector]
	public float leanFrontBackValues;
	[HideInInspector]
	public float leanLeftRightValues;
	[HideInInspector]
	public float ridingAnimationValues;
	[HideInInspector]
	public int crashedValue = 0;

    void Awake(){
        SetAnimation();
    }

    public void SetAnimation()
    {
        anim = GetComponent<Animation>();
        if (leftRightAnimation == true) {
			leanLeft = anim ["LEFT"];
			leanRight = anim ["RIGHT"];
			// Layer 11 with additive blending stacks the lean on top of the riding pose, and
			// ClampForever holds each clip at whatever normalizedTime is set instead of wrapping.
			leanLeft.layer = 11;
			leanRight.layer = 11;
			leanLeft.blendMode = AnimationBlendMode.Additive;
			leanRight.blendMode = AnimationBlendMode.Additive;
			leanLeft.wrapMode = WrapMode.ClampForever;
			leanRight.wrapMode = WrapMode.ClampForever;
			leanRight.enabled = true;
			leanLeft.enabled = true;
			leanRight.weight = 10;
			leanLeft.weight = 10;
		}
		MAX_ANIMATION_SPEED =  1.0F;

		anim ["RIDING"].wrapMode = WrapMode.Loop;
        if (anim["STANDING"] != null)
            anim.Play("STANDING");
    }
}
