/*
 * Every LateUpdate, copies four target transforms' positions onto the hand and foot effectors of a
 * FinalIK full-body biped solver, so the limbs reach for those targets.
 */
using UnityEngine;

public class FullBipedIkTest : MonoBehaviour {
	public  RootMotion.FinalIK.FullBodyBipedIK ik ;
	public Transform rightHandPos;
	public Transform rightFootPos;
	public Transform leftHandPos;
	public Transform leftFootPos;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// LateUpdate runs after all Update calls, so the effectors get the targets' final
		// positions for the frame.
		ik.solver.rightHandEffector.position = rightHandPos.position;
		ik.solver.leftHandEffector.position = leftHandPos.position;

		ik.solver.rightFootEffector.position = rightFootPos.position;
		ik.solver.leftFootEffector.position = leftFootPos.position;
	}
}
