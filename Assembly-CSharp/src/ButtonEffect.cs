/*
 * Gives a UI button press feedback with iTween: on pointer down it scales to 90% (zoomOut) or 120%
 * (zoomIn) of its rest scale over 0.08 seconds, and on pointer up or click it scales back. With
 * ZoomType none the scale is never touched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ButtonEffect : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler {

	public ZoomType zoomType;

	Vector3 actualScale;

	/// <summary>
	/// Chooses the pressed scale: zoomOut shrinks, zoomIn grows, none disables the effect.
	/// </summary>
	public enum ZoomType
	{
		zoomOut,
		zoomIn,
		none
	}
	void Awake()
	{
		// actualScale is recorded only here, before any tween, so it is the button's rest scale.
		actualScale = this.GetComponent<RectTransform>().localScale;
	}

	void OnDisable()
	{
	}
	// Use this for initialization
	void Start () {
		// A button that starts at zero scale falls back to unit scale. Only x is checked.
		if (actualScale.x == 0) {
			actualScale = new Vector3 (1, 1, 1);
		}
	}

	void OnButtonDown()
	{
		float time = 0.08f;
		if (this.zoomType == ZoomType.zoomOut) {
			// Cancelling any running tween first makes the new ScaleTo replace a half-finished one
			// instead of fighting it.
			iTween.Stop (this.gameObject);
			// A rest scale of (1,1,1) tweens to (0.9,0.9,0.9).
			iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", (actualScale) * .9f, "time", time, "easetype", iTween.EaseType.linear));
		} else if (this.zoomType == ZoomType.zoomIn) {
			iTween.Stop (this.gameObject);
			// A rest scale of (1,1,1) tweens to (1.2,1.2,1.2).
			iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", (actualScale) * 1.2f, "time", time, "easetype", iTween.EaseType.linear));
		}
	}

	void OnButtonUp()
	{
		float time = 0.08f;
		if (this.zoomType == ZoomType.zoomOut) {
			iTween.Stop (this.gameObject);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("scale",(actualScale), "time", time, "easetype", iTween.EaseType.linear));
		} else if (this.zoomType == ZoomType.zoomIn) {
			iTween.Stop (this.gameObject);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("scale",(actualScale), "time", time, "easetype", iTween.EaseType.linear));
		}
	}

	#region IPointerUpHandler implementation

	public void OnPointerUp (PointerEventData eventData)
	{
		OnButtonUp ();
	}

	#endregion

	#region IPointerDownHandler implementation

	public void OnPointerDown (PointerEventData eventData)
	{
		OnButtonDown ();
	}

	#endregion

	#region IPointerClickHandler implementation

	/// <summary>
	/// A click arrives after pointer up, so this restarts the return tween from wherever it has
	/// reached.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{
		OnButtonUp ();
	}

	#endregion

	void OnDestroy()
	{
	}

}
