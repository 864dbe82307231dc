/*
 * Each frame sets the inherited riding clip's speed from ridingAnimationValues and mirrors
 * leanFrontBackValues onto the lean clips' normalized time, so 0.3 sets left to -0.3 and right to
 * 0.3.
 */
using UnityEngine;

public class ReplayPlayerAnimationHandler : AnimationHandler
{
	void Start ()
	{
	}

	void Update()
	{
	    if( ridingAnimation )
		 anim["RIDING"].speed = ridingAnimationValues;

		if (leftRightAnimation)
		{
			//For bike lean
			inputSteer = leanFrontBackValues;
			leanLeft.normalizedTime = -inputSteer;
			leanRight.normalizedTime = inputSteer;
		}
	}
}
