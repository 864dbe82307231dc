/*
 * Drives an opponent rider: leans come from leanFrontBackValues each frame, and the riding clip is
 * held at speed 0 on level 1 until the help screen closes. The clip is also stopped at the finish.
 */
using UnityEngine;

public class OpponentAnimationHandler : AnimationHandler {

    public float temp;

    void Start() {

        GamePlayUIManager.OnDeactiveHelpScreen += OnDeactiveHelpScreen;
        if (GamePlayUIManager.selectedLevel == 1)
        {
            anim["RIDING"].speed = 0f;
        }
        else
        {
            anim["RIDING"].speed = 1f;
        }
    }

    public void EnableAnimation() {
		SetAnimation();
	}

    void Update()
    {
        if (leftRightAnimation == true)
        {
            inputSteer = leanFrontBackValues;
            leanLeft.normalizedTime = -inputSteer;
            leanRight.normalizedTime = inputSteer;
        }
    }

    void OnDeactiveHelpScreen()
    {
        anim["RIDING"].speed = 1f;
    }

    public void StopAnimation()
    {
        anim["RIDING"].speed = 0f;
    }

    void DestroySelf()
    {
        if(RecordingManager.prevOpponentNum != characterNumber)
            Destroy(this.transform.root.gameObject);
    }

    void OnDestroy()
    {
        // The event is static, so unsubscribing here keeps it from calling into a destroyed
        // handler.
        GamePlayUIManager.OnDeactiveHelpScreen -= OnDeactiveHelpScreen;
    }
}
