/*
 * Every frame, snaps the hips, hands and feet onto the positions of five matching target
 * transforms, so those bones follow the targets directly.
 */
using UnityEngine;

public class RagdollTest : MonoBehaviour {
	public Transform hips;
	public Transform rightHand;
	public Transform rightFoot;
	public Transform leftHand;
	public Transform leftFoot;

	public Transform hipsPos;
	public Transform rightHandPos;
	public Transform rightFootPos;

	public Transform leftHandPos;
	public Transform leftFootPos;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only positions are copied; each bone keeps its own rotation.
		hips.position = hipsPos.position;
		rightHand.position = rightHandPos.position;
		rightFoot.position = rightFootPos.position;
		leftHand.position = leftHandPos.position;
		leftFoot.position = leftFootPos.position;
	}
}
