/*
 * Shows a short-lived text popup: instantiateFlipText clones a prefab at the origin, writes the
 * text into its first child and chains three iTween steps. The child grows from zero to 1.5 times
 * its prefab scale, shrinks back to zero and is then deactivated. Each step after the first is
 * reached through a callback that iTween calls by name on this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlipText : MonoBehaviour {

	public static string flipString;
	public Transform flipTextPrefab;
	public static FlipText instance;

	private Transform flipTextObj;
	void Start () {
		
		// Static reference set here so other scripts can reach this component.
		instance = this;

	}
	void Update () {
	
	}
	IEnumerator callZoomInAfterDelay(){
		yield return new WaitForSeconds (1.0f);
	}

	public void instantiateFlipText(string textName)
	{
		flipTextObj = Instantiate (flipTextPrefab, new Vector3 (0, 0, 0), Quaternion.identity);
		RectTransform textObj = flipTextObj.GetChild (0).GetComponent<RectTransform>();
		Vector3 actualScale = new Vector3 (textObj.localScale.x, textObj.localScale.y, textObj.localScale.z);;
		textObj.gameObject.SetActive (true);
		textObj.GetComponent<Text> ().text = textName;

		zoomIn(textObj,actualScale);
	}

	private void zoomIn(RectTransform target, Vector3 actualScale){

		target.localScale = new Vector3 (0f, 0f, 0f);

		Vector3 lScale = new Vector3 (actualScale.x*1.5f, actualScale.y*1.5f, actualScale.z*1.5f);

		float dur = 0.5f;

		// oncomplete names zoomOut, and later disabledText, as strings called on this object, so
		// renaming those methods breaks the chain; example: a prefab scale of 1 peaks at 1.5 after
		// 0.5 s and reaches zero after 1 s.
		iTween.ScaleTo(target.gameObject, iTween.Hash("scale", lScale,"time",dur,"easeType",iTween.EaseType.easeInSine, "isLocal",true,"oncomplete", "zoomOut", "oncompleteparams", target.gameObject, "oncompletetarget", this.gameObject));



	}
	private void zoomOut(GameObject target){

		float dur = 0.5f;

		Vector3 lScale = Vector3.zero;

		iTween.ScaleTo(target.gameObject, iTween.Hash("scale", lScale,"time",dur,"easeType",iTween.EaseType.easeOutSine, "isLocal",true,"oncomplete", "disabledText", "oncompleteparams", target.gameObject, "oncompletetarget", this.gameObject));

	}
	private void disabledText(GameObject target){
		target.gameObject.SetActive (false);
	}
}
