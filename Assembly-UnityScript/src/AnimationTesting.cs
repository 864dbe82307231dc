/*
 * Drives a model's lean animations from steering. Start puts two additive clips on layer 10 at
 * full weight and clamped wrap, and Update sets their normalized time from tilt or the horizontal
 * axis.
 */
using UnityEngine;

[System.Serializable]
public class AnimationTesting : MonoBehaviour {
	
	AnimationState leanLeft;
	AnimationState leanRight;
	float inputSteer;
	float forwardSteer;
	bool isMobile;
	// Use this for initialization
	public virtual void Start () {
		leanLeft = GetComponent<Animation>()["LEFT"];
		leanRight= GetComponent<Animation>()["RIGHT"];
		
		leanLeft.layer = 10;
		leanRight.layer= 10;
		
		leanLeft.blendMode= AnimationBlendMode.Additive;
		leanRight.blendMode = AnimationBlendMode.Additive;
		
		leanLeft.wrapMode = WrapMode.ClampForever;
		leanRight.wrapMode = WrapMode.ClampForever;
		
		
		leanRight.enabled = true;
		leanLeft.enabled = true;
		leanRight.weight =1;
		leanLeft.weight=1;
		
		GetComponent<Animation>().Play("RIDING");
		GetComponent<Animation>().Stop("Take 001");
		
		// Only the Windows and macOS editors read the keyboard axis; every other platform uses the
		// accelerometer.
		if((Application.platform == RuntimePlatform.WindowsEditor)||(Application.platform == RuntimePlatform.OSXEditor))
			isMobile = false;
		else
			isMobile = true;
	}
	
		
	// Update is called once per frame
	public virtual void Update () {
	
			if(isMobile)
			inputSteer= Input.acceleration.x * 1.5f;
		else
		inputSteer = Input.GetAxis("Horizontal") * 1.5f;
		
		if(forwardSteer>0)
		{	GetComponent<Animation>().CrossFade("RIDING");
			print("RIDING");
		}	
		 
		// Input is scaled by 1.5, so full input gives 1.5 on one clip and -1.5 on the other.
		leanLeft.normalizedTime = inputSteer;
		leanRight.normalizedTime = -inputSteer;
		
		
		
	}public virtual void Main(){}
}
