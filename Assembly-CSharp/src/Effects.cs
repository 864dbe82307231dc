/*
 * Drives a main menu: on load it seeds level-unlock entries in PlayerPrefs on first run, counts
 * unlocked levels and decides whether endless mode is available. Awake reads saved progress and
 * records the button positions. Start builds the alert texts and runs CheckUnlockGameMode. The
 * public Play methods set GameManager.gameType and then load a scene. One alert panel serves two
 * messages: a "still locked" message that hides itself after three seconds, and a one-time
 * "unlocked" message that waits for DisableUnlockAlert. While isAlertActived is 1, every Play
 * method returns without loading anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Effects : MonoBehaviour {

	public Image play, help, upgrade;

	private RectTransform helpRectTransform;
	/// <summary>
	/// Resting local positions recorded in Awake; moveButtons tweens each button back to its
	/// recorded position.
	/// </summary>
	private Vector3 helpActualPos;
	private RectTransform  playRectTransform;
	private Vector3 playActualPos;
	private RectTransform  upgradeRectTransform;
	private Vector3 upgradeActualPos;

	public Transform loadingImage;

	public static Effects instance;

	public Text endlessBest;

	/// <summary>
	/// Number of levels from 2 to MAX_LEVEL whose saved value is not -1, so level 1 is never
	/// counted; it is compared against requiredLevelsForEndless.
	/// </summary>
	private int highestLevelUnlocked;

	private int MAX_LEVEL;

	public int requiredLevelsForEndless = 10;
	public RectTransform levelLockAlert, endlessButton;

	/// <summary>
	/// Set to 1 while PopUpAlert's popup is showing; PlayEndless will not reopen the popup until
	/// DisableAlert1 or DisableUnlockAlert sets it back to 0.
	/// </summary>
	private int inProgress;
	private string endlessDisToUnlock;
	private string endlessDis_Unlocked;

	/// <summary>
	/// Static so other scripts can read it; a value of 1 makes PlayLevels, PlayChallenge and
	/// PlayEndless return early.
	/// </summary>
	public static int isAlertActived;
	public Transform alertOkButton;

	public static int endlessRequiredLevels;


	void Awake () {

		// Statics keep their values across scene loads, so they are reset here each time the menu
		// loads.
		endlessRequiredLevels = requiredLevelsForEndless;

		isAlertActived = 0;

		BikeController.crashed = false;

		ButtonHandler.isPressedable = true;

		playRectTransform = play.GetComponent<RectTransform> ();
		playActualPos = playRectTransform.transform.localPosition;

		upgradeRectTransform = upgrade.GetComponent<RectTransform> ();
		upgradeActualPos = upgradeRectTransform.transform.localPosition;

		helpRectTransform = help.GetComponent<RectTransform> ();
		helpActualPos = helpRectTransform.transform.localPosition;


		MAX_LEVEL = 30;

		print (Application.platform);
		// GetInt returns 0 for a missing key, so this block runs only until the flag is stored:
		// every level and MP level is marked -1, then the first of each is set to 0.
		if (PlayerPrefs.GetInt ("flag11") == 0) {
			for (int i = 1; i <= MAX_LEVEL; i++) {
				PlayerPrefs.SetInt ("level" + i, -1);
				if (i <= 20) {
					PlayerPrefs.SetInt ("MP_Level_" + i, -1);
				}
			}
			PlayerPrefs.SetInt ("level1", 0);
			PlayerPrefs.SetInt ("MP_Level_1",0);
			PlayerPrefs.SetInt ("flag11", 1);
		}

		// Example: if level2 to level5 hold values other than -1 and all later levels hold -1, the
		// count is 4.
		for (int i = 2; i <= MAX_LEVEL; i++) {
			if (PlayerPrefs.GetInt ("level" + i) != -1) {
				highestLevelUnlocked++;
			}
		}

		endlessBest.text = "Best : " + PlayerPrefs.GetInt ("BestFlipScore");

		print ("highestLevelUnlocked "+highestLevelUnlocked);

	}
		
	void Start () {
		
		loadingImage.gameObject.SetActive(false);
		// Example: a requirement of 10 with 7 counted gives "Complete 3 more", a line break, then
		// "Levels To Unlock."; a gap of exactly 1 uses the singular.
		string comp = requiredLevelsForEndless - highestLevelUnlocked > 1 ? "Levels" : "Level";
		endlessDisToUnlock = "Complete " + (requiredLevelsForEndless - highestLevelUnlocked) + " more "+'\n'+ comp+" To Unlock.";
		endlessDis_Unlocked = "Congrats !"+'\n'+ " Endless Mode Unlocked. ";

		CheckUnlockGameMode();
	}

	void CheckUnlockGameMode () {
		// The button's first child is active only while the count is below the requirement.
		endlessButton.transform.GetChild (0).gameObject.SetActive (highestLevelUnlocked >= requiredLevelsForEndless ? false : true);

		// The alert starts hidden: its parent's RawImage, its last child and the alert itself are
		// all switched off.
		if (levelLockAlert != null) {
			levelLockAlert.parent.GetComponent<RawImage> ().enabled = false;
			levelLockAlert.transform.GetChild (levelLockAlert.transform.childCount - 1).gameObject.SetActive (false);
			levelLockAlert.gameObject.SetActive (false);

			//First Time Unlocked
			if (highestLevelUnlocked >= requiredLevelsForEndless && PlayerPrefs.GetInt ("endlessStats")<=0) {
				// Storing endlessStats as 1 makes this popup appear once; isAlertActived blocks
				// the Play methods until DisableUnlockAlert runs.
				StopCoroutine ("DisableAlert1");
				isAlertActived = 1;
				PlayerPrefs.SetInt ("endlessStats", 1);
				PopUpAlert (1);
			}
		}
	}

	private void PopUpAlert (int num) {

		print ("num " + num);

		// Only num -1 or 1 moves the alert and sets its text; any other value keeps the current
		// position and shows empty text.
		Vector3 actPos = levelLockAlert.position;

		iTween.Stop (levelLockAlert.gameObject);

		string strTxt = string.Empty;

		if (num == -1 || num == 1) {
			// Places the alert 40 units plus the button's height above the endless button, keeping
			// the button's x and z.
			actPos = new Vector3(endlessButton.position.x, endlessButton.position.y + endlessButton.sizeDelta.y + 40f, endlessButton.position.z);
			inProgress = 1;
			strTxt = num == -1 ? endlessDisToUnlock : endlessDis_Unlocked;
		}

		// The OK button appears only for a positive num, so the unlocked message needs
		// DisableUnlockAlert, while the locked message relies on DisableAlert1.
		alertOkButton.gameObject.SetActive (num >0 ? true : false);

		levelLockAlert.GetChild (0).GetComponent<Text> ().text = strTxt;

		// Earlier tweens are stopped and the scale is reset to zero, so every popup grows to full
		// size over 0.5 s even if a shrink was still running.
		levelLockAlert.localScale = Vector3.zero;
		levelLockAlert.position = actPos;
		iTween.ScaleTo (levelLockAlert.gameObject, iTween.Hash ("scale", new Vector3 (1,1,1), "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));

		levelLockAlert.gameObject.SetActive (true);

	}

	IEnumerator DisableAlert1 () {
		// Started by name from PlayEndless; waits 3 s, shrinks the alert over 0.5 s and clears
		// inProgress so the popup can be shown again.
		yield return new WaitForSeconds (3f);

		print ("DisableAlert1");

		iTween.ScaleTo (levelLockAlert.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack));

		inProgress = 0;

	}


	IEnumerator moveButtons(){

		float dur = 0.3f;

		// The buttons return one after another: each move starts 0.21 s (0.7 of the 0.3 s
		// duration) after the previous one, and presses are re-enabled 0.3 s after the last move
		// starts.
		yield return new WaitForSeconds (0.25f);

		iTween.MoveTo (playRectTransform.gameObject, iTween.Hash ("position", playActualPos, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));

		yield return new WaitForSeconds (dur * 0.7f);

		iTween.MoveTo (helpRectTransform.gameObject, iTween.Hash ("position", helpActualPos, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));

		yield return new WaitForSeconds (dur * 0.7f);

		iTween.MoveTo (upgradeRectTransform.gameObject, iTween.Hash ("position", upgradeActualPos, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));

		yield return new WaitForSeconds (dur);

		ButtonHandler.isPressedable = true;

	}


	void Update () {


	}

	void OnDisable(){

	}

	public void DisableUnlockAlert () {

		// Hides the backdrop, shrinks the alert and clears both flags, which unblocks the Play
		// methods.
		levelLockAlert.parent.GetComponent<RawImage> ().enabled = false;

		iTween.ScaleTo(levelLockAlert.gameObject, iTween.Hash("scale", Vector3.zero,"time",0.5f, "easeType",iTween.EaseType.easeInBack));

		inProgress = 0;

		isAlertActived = 0;

	}
	public void PlayLevels()
	{
		if (isAlertActived == 1)
			return;
		
		GameManager.gameType = GameManager.GameType.racing;
		Application.LoadLevel ("AreaScene");

	}

	public void PlayChallenge(){

		if (isAlertActived == 1)
			return;
		
		GameManager.gameType = GameManager.GameType.Challenge;
		Application.LoadLevel ("AreaScene");
	}	

	public void PlayEndless()
	{
		if (isAlertActived == 1)
			return;

		// When unlocked: set the mode, show the loading image, then load the Endless scene.
		if (highestLevelUnlocked >= requiredLevelsForEndless) {
			
			GameManager.gameType = GameManager.GameType.endless;
			loadingImage.gameObject.SetActive (true);
			Application.LoadLevel ("Endless");
		} else {
			
			// inProgress stops repeated taps from reopening the popup while it is visible;
			// stopping and starting DisableAlert1 by name restarts the three-second hide timer.
			if (inProgress != 1) {
				inProgress = 1;

				PopUpAlert (-1);

				StopCoroutine ("DisableAlert1");
				StartCoroutine ("DisableAlert1");
			}
			print (string.Empty+(requiredLevelsForEndless-highestLevelUnlocked)+"more levels");
		}
	}
}
