/*
 * Keeps the sound on/off choice in the PlayerPrefs key SOUND and the static isSoundOn, and swaps
 * the menu between its main buttons and a sound panel. Awake stores ON when the key is empty, then
 * setSound(false) loads it; setSound(true) flips the flag, shows the new word and saves it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour {

	public static bool isSoundOn = true;
	public Image play;
	public Image upgrade;
	public Image help;
	public Transform soundsGroup;
	public Text onText;

	Text txt;

	string str;


	// Use this for initialization
	void Awake () {
		txt = onText.GetComponent<Text> ();
			
		if (string.IsNullOrEmpty(PlayerPrefs.GetString ("SOUND"))) {
			PlayerPrefs.SetString ("SOUND", "ON");
		}
		
		setSound (false);
	}

	void Start() {
		soundsGroup.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void settingSound() {
		// Ignored while an Effects alert is active.
		if (Effects.isAlertActived == 1)
			return;
		setButtons (false);
	
	}

	void setButtons(bool status) {
	
		play.gameObject.SetActive (status);
		upgrade.gameObject.SetActive (status);
		help.gameObject.SetActive (status);
		// Also hides this object's own image while the sound panel is open.
		transform.GetComponent<Image> ().enabled = status;
		soundsGroup.gameObject.SetActive (!status);
	}

	public void backToPlay() {
		setButtons (true);
	}

	public void setSound(bool isButtonClicked) {

		if (isButtonClicked) {
		
			isSoundOn = !isSoundOn;
			print (isSoundOn);

			if(isSoundOn) {
				
				str = "ON";
				txt.text = str;
				
			} else {
				
				str = "OFF";
				txt.text = str;
				
			}
			PlayerPrefs.SetString("SOUND",str);

			if (ButtonHandler.instance != null) ButtonHandler.instance.playButtonSound ();
		} else {

			// Any stored value other than OFF counts as on.
			str = PlayerPrefs.GetString ("SOUND") == "OFF" ? "OFF" : "ON";
			isSoundOn = PlayerPrefs.GetString ("SOUND") == "OFF" ? false : true;
			txt.text = str;
			
		}
		
	}
}
