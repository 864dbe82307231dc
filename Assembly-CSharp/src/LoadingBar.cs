/*
 * Runs a timed loading display when ScrollLevel.isComingFromAreaScene is set, and otherwise hides
 * the grandparent object at once. Three coroutines run side by side: one widens this bar toward
 * its parent's width, one counts a percentage label from 1 to 100, and one cycles dots after
 * "Loading". The percentage coroutine ends the sequence: it clears the flag, raises
 * OnLoadingCompleted, clears isLoading and hides the grandparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {

	RectTransform rectTransform;
	public Text loadingText;
	public Text durationText;
	public static bool isLoading;
	string[] dotArray = new string[] {string.Empty, ".", "..", "..."};

	public delegate void LoadingCompletedEH();
	public static event LoadingCompletedEH OnLoadingCompleted;


	// Use this for initialization
	void Awake () {

		rectTransform = GetComponent<RectTransform> ();

		if (ScrollLevel.isComingFromAreaScene) {
		
			StartCoroutine (loadingBar ());
			StartCoroutine (loadingTime ());
			StartCoroutine (loadingTxt ());
			isLoading = true;

		} else {

			transform.parent.parent.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator loadingBar() {
	
		yield return new WaitForSeconds (0.5f);
		float dist = rectTransform.parent.GetComponent<RectTransform> ().sizeDelta.x;
		float spdPerFrame = 10f;
		float timee = 0.15f;
		while (rectTransform.sizeDelta.x < dist) {

			rectTransform.sizeDelta = new Vector2 (rectTransform.sizeDelta.x + spdPerFrame, rectTransform.sizeDelta.y);
			// The wait splits timee over the number of steps. For example, a parent 500 wide gives
			// 50 steps of 0.003 s, but each wait still lasts at least one frame.
			yield return new WaitForSeconds (timee / (dist/spdPerFrame));
		}

	}

	IEnumerator loadingTime() {
	
		
		yield return new WaitForSeconds (0.5f);
		int count = 0;
		float timee = 0.15f;
		int MAX_VALUE = 100;
		while (count < MAX_VALUE) {
			count++;
			yield return new WaitForSeconds (timee/MAX_VALUE);
			durationText.text = string.Empty+count + "%";

		}
		float dur = 0.5f;
		// Cleared here so that a later Awake of this component takes the hide branch.
		ScrollLevel.isComingFromAreaScene = false;
		yield return new WaitForSeconds (dur);
		LoadingCompleted ();
		isLoading = false;
		transform.parent.parent.gameObject.SetActive (false);

	}

	IEnumerator loadingTxt() {

		int i = 0;
		while (true) {

			// i cycles 0..3 over dotArray, adding one dot every 0.2 s. The loop has no exit and
			// stops only when the object is deactivated.
			if(i >= 0) loadingText.text = "Loading" + dotArray[i];
			yield return new WaitForSeconds (0.2f);
			i++;
			if(i>= 4) i = 0;

		}

	}

	void LoadingCompleted() {
	
		// The event is null when nothing has subscribed.
		if (OnLoadingCompleted != null) {
		
			OnLoadingCompleted ();
		}
	}
}
