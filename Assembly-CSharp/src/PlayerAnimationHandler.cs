/*
 * Feeds inputSteer into the rider each frame: it sets the riding clip's speed and gives the two
 * lean clips opposite-signed normalized times.
 */
using UnityEngine;

public class PlayerAnimationHandler : AnimationHandler {

    void Start() {
		anim.Play("RIDING");
	}
	
	void Update () {
        if (ridingAnimation == true)
        {
            anim["RIDING"].speed = inputSteer;
        }
		
		
		if (leftRightAnimation == true) {
			leanLeft.normalizedTime = -inputSteer;
			leanRight.normalizedTime = inputSteer;	
		}
	}
}
