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
			float inputValue =  Mathf.Lerp(0.0f,inputSteer,Time.deltaTime * 60);
			leanLeft.normalizedTime = -inputSteer;
			leanRight.normalizedTime = inputSteer;	
		}
	}
}
