/*
 * Adds press feedback to the listener: on down it tweens the button to 0.8 or 1.2 times its
 * captured scale with iTween, on up it tweens back, and a click plays the shared button sound.
 */
using UnityEngine;

public class AkButtonResponder : AkButtonListener
{
	public int buttonNumber;


	int isPressed = 0;

	public override void OnStart()
	{
		rectTransform.localScale = ActualScale;
	}

	public override void OnButtonDown()
	{


		// Presses are ignored while either alert flag is set, and scaling also requires the level
		// list to be scrollable unless buttonNumber is nonzero.
		float dur = 0.08f;
        if (Effects.isAlertActived == 1 || ScrollLevel.isAlertInProgress == 1)
        {
            return;
        }

        if (ScrollLevel.isSetScrollable || buttonNumber != 0)
        {
            if (zoomType == ZoomType.zoomOut)
            {
                // Stopping first keeps an earlier tween from fighting this one; with ActualScale 1
                // the target is 0.8 over 0.08 s.
                iTween.Stop(this.gameObject);
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale * 0.8f, "time", dur,
                    "easetype",
                    iTween.EaseType.linear));
            }
            else if (zoomType == ZoomType.zoomIn)
            {
                iTween.Stop(this.gameObject);
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale * 1.2f, "time", dur,
                    "easetype",
                    iTween.EaseType.linear));
            }
        }
	}

	public override void OnButtonUp()
	{
		float dur = 0.08f;
		if (zoomType == ZoomType.zoomOut || zoomType == ZoomType.zoomIn)
		{
			iTween.Stop(this.gameObject);
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", dur,
					"easetype",
					iTween.EaseType.linear));
		}

	}

	public override void OnButtonExit()
	{
	}

	public override void OnButtonEnter()
	{
	}

	public override void OnAwake()
	{


	}

	public override void OnButtonClicked()
	{

		ButtonHandler.instance.playButtonSound();
	}

	void OnDisable()
	{
		// Restores the rest scale so a button disabled mid-press reappears at normal size.
		if (rectTransform != null) { rectTransform.localScale = ActualScale; };
	}

}
