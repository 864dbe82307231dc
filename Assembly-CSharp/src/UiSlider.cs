/*
 * Keeps a slider value in the static sliderValue and the PlayerPrefs key accelVal. On first run
 * Awake seeds the key from the slider's starting value, then loads the key back into the slider.
 * Update mirrors slider moves, and OnDisable saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSlider : MonoBehaviour {

	public static float sliderValue;
	Slider _slider;

	bool isStartCalled;

	// Use this for initialization
	void Awake () {
		_slider = GetComponent<Slider> ();
		// A missing float key reads as 0, so this branch runs on first launch only.
		if (PlayerPrefs.GetFloat ("flag") == 0) {
			sliderValue = _slider.value;
			PlayerPrefs.SetFloat ("accelVal", sliderValue);

			PlayerPrefs.SetFloat ("flag", 1f);
		}
		_slider.value = PlayerPrefs.GetFloat("accelVal");
		sliderValue = _slider.value;
	
	}

	void Start() {
		isStartCalled = true;
		print ("Start");
	}
		
	// Update is called once per frame
	void Update () {
		if (sliderValue != _slider.value) {
		
			sliderValue = _slider.value;
		}
	}

	void OnDisable() {
		// If the object is disabled before Start has run, the stored value is kept and sliderValue
		// is reloaded from it.
		if (isStartCalled) {
			isStartCalled = false;
			PlayerPrefs.SetFloat ("accelVal", sliderValue);
		} else {
			PlayerPrefs.SetFloat ("accelVal", PlayerPrefs.GetFloat("accelVal"));
			sliderValue = PlayerPrefs.GetFloat ("accelVal");
		}
	
	}
}
