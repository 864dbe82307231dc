/*
 * Each IK pass, every hand and foot IK goal is given full weight and pinned to the position of its
 * matching scene Transform.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour
{
    public Animator thisAnimator;
    public Transform hipsPos, rightHandPos, rightFootPos, leftHandPos, leftFootPos;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Unity calls this for each Animator layer with IK Pass enabled; a weight of 1 makes the goal
    /// fully replace the animated limb pose, so every limb Transform used here must be assigned.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        thisAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
        thisAnimator.SetIKPosition(AvatarIKGoal.RightHand, rightHandPos.position);

        thisAnimator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
        thisAnimator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootPos.position);
        thisAnimator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
        thisAnimator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandPos.position);

        thisAnimator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
        thisAnimator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootPos.position);
        thisAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
        thisAnimator.SetIKPosition(AvatarIKGoal.RightHand, rightHandPos.position);
    }
}
