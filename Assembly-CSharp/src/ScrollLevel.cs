/*
 * Drives the level-select screen. Start seeds progress in PlayerPrefs on first run, picks the page
 * offsets and key prefix for the game type, may launch the endless-mode alert, and paints each
 * level button. Update moves the page strip by drag speed; once a press leaves setsRect, the
 * nearest offset goes to arrageLevelSet, which tweens there and sets isSetArranged when done. The
 * arrow buttons move one page and then lock briefly. setLevel opens bike selection only when the
 * strip has settled and the level's stored value is not negative, and sets the static fields that
 * the next scenes read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Horizontal pager of level pages, each 1024 local units wide. The racing mode has three pages
/// (30 levels), otherwise two (20). Releasing a drag snaps to the nearest page.
/// </summary>
public class ScrollLevel : MonoBehaviour {

	public Transform textLeveNum;
	public Image rightButton;
	public Image leftButton;
	public RawImage loadingImage;
	public RawImage alertLevelLocked;
	public Image[] levelsImage;
	public Sprite[] levelImgTexture;
	public bool stars;
	/// <summary>
	/// Cleared while the locked-level alert is shown, which stops drags and arrow moves.
	/// </summary>
	public static bool isSetScrollable = true;
	public static int selectedLevel = 1;
	Vector3 currentPos;
	Vector3 prevPos;
	Vector3 deltaPos;
	bool isPressed;
	RectTransform rectTransform;

	/// <summary>
	/// Drag bounds in local x. Past X_MAX_VAL (10), or below X_MIN_VAL (the last page offset minus
	/// 10), drag speed is divided to damp overscroll.
	/// </summary>
	int X_MIN_VAL;
	int X_MAX_VAL;

	float speed;
	/// <summary>
	/// Snap targets, one local x per page: 0 and -1024, plus -2048 in racing.
	/// </summary>
	int[] valOfLevelsSet;

	/// <summary>
	/// False while dragging or tweening; CheckLevelStatus ignores level taps until it is true
	/// again.
	/// </summary>
	bool isSetArranged;

	int rightButtonCount;
	int leftButtonCount;
	/// <summary>
	/// Set for the arrow tween plus 0.1 s. While set it blocks further arrow moves, arrageLevelSet
	/// and the first two visibility rules in handleTouchButtons.
	/// </summary>
	bool isButtonPressed;

	/// <summary>
	/// Screen area where a press starts a drag, centred and scaled from a 750x550 box on a 1024x768
	/// screen; for example, 2048x1536 gives 1500x1100.
	/// </summary>
	Rect setsRect;
	Vector2 LEVELSETSIZE;
	int MAX_LEVEL = 30;
	public bool mobile = true;
	public static bool isStars;
	public static ScrollLevel instance; 

	public static bool isComingFromAreaScene;
	public RectTransform alert;
	int inProgress;
	Vector3 alertActualPos;
	string endlessMode_unlocked;
	string policeCrashDis_Unlocked;

	/// <summary>
	/// Set to 1 while the endless-mode alert shows; Update, the arrows and level taps then return
	/// early.
	/// </summary>
	public static int isAlertInProgress;
	int alertType;
	string levelType;
	// Use this for initialization
	void Awake () {
		isStars = stars;
		rectTransform 	= gameObject.GetComponent<RectTransform> ();

		LEVELSETSIZE 	= new Vector2 (750 * Screen.width / 1024, 550 * Screen.height / 768);

		if (loadingImage != null) loadingImage.gameObject.SetActive (false);

		isAlertInProgress = 0;
		endlessMode_unlocked = "Endless Mode Unlocked. ";
		alertActualPos = alert.localPosition;
		alert.gameObject.SetActive (false);
		instance = this;

	}
	
	// Use this for initialization
	void Start () {

		X_MAX_VAL = 10;

		isSetArranged = true;

		setsRect			= new Rect (Screen.width / 2 - LEVELSETSIZE.x / 2, Screen.height / 2 - LEVELSETSIZE.y / 2, LEVELSETSIZE.x, LEVELSETSIZE.y);



		// First run only: levels 1..30 and MP levels 1..20 are stored as -1, then level 1 of each
		// is set to 0, and the flag key records that seeding is done.
		if (PlayerPrefs.GetInt ("flag11") == 0) {
			for(int i = 1; i <= MAX_LEVEL; i++) {
				PlayerPrefs.SetInt ("level"+i, -1);
				if(i <= 20) PlayerPrefs.SetInt ("MP_Level_"+i, -1);
			}
			PlayerPrefs.SetInt ("level1", 0);
			PlayerPrefs.SetInt ("MP_Level_1", 0);
			PlayerPrefs.SetInt ("flag11", 1);
		}
		if (GameManager.gameType == GameManager.GameType.racing) {
			valOfLevelsSet		= new int[3];
			valOfLevelsSet[0]	= 0;
			valOfLevelsSet[1]	= -1024;
			valOfLevelsSet[2]	= -2048;

			X_MIN_VAL 			= valOfLevelsSet[2] - 10;

			levelType  = "level";
			MAX_LEVEL = 30;
		} else {
		
			levelType = "MP_Level_";
			valOfLevelsSet = new int[2];
			valOfLevelsSet[0]	= 0;
			valOfLevelsSet[1]	= -1024;

			X_MIN_VAL 			= valOfLevelsSet[1] - 10;
			MAX_LEVEL = 20;
			// Indexes levelsImage[21], so the array needs at least 22 entries in this mode.
			levelsImage[21].rectTransform.parent.localPosition = new Vector3 (levelsImage[21].rectTransform.parent.localPosition.x+1000, levelsImage[21].rectTransform.parent.localPosition.y, levelsImage[21].rectTransform.parent.localPosition.z);

		}
			
		int num = 0;
		alertLevelLocked.gameObject.SetActive (false);
		// Counts the levels of the current type whose stored value is anything other than -1.
		for (int i = 1; i <= MAX_LEVEL; i++) {
				if (PlayerPrefs.GetInt(levelType+i) != -1) {
					num++;
				}
		}
			

		// Setting endlessStats to -1 first means the alert shows once. It needs more counted
		// levels than Effects.endlessRequiredLevels; with 5 required, 6 are needed.
		if (PlayerPrefs.GetInt ("endlessStats") == 0 && num > Effects.endlessRequiredLevels) {
			PlayerPrefs.SetInt ("endlessStats", -1);
			LaunchAlert (1);
		}

		SetLevelImages ();

	}

	void LaunchAlert(int type) {
		isAlertInProgress = 1;
		alertType = type;
		alert.GetChild (0).GetComponent<Text> ().text = endlessMode_unlocked;
		// Stopping first drops any exit tween still running. The alert then starts one screen
		// width to the left and eases back to its saved spot over 1 s.
		iTween.Stop (alert.gameObject);
		alert.localPosition = new Vector3 (-Screen.width, alert.localPosition.y, alert.localPosition.z);
		alert.gameObject.SetActive (true);
		iTween.MoveTo (alert.gameObject, iTween.Hash ("position", alertActualPos, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
	

	}

	// Update is called once per frame
	void Update () {
		if (isAlertInProgress == 1)
			return;
		handleTouchButtons ();
		if (mobile) {

			// Sentinel outside setsRect: with no touch this frame, a held press falls through to
			// the snap below. A release inside the rect is therefore snapped on the next frame.
			currentPos = new Vector3 (-500, -500, -500);

				if(Input.touchCount > 0) {
					Touch touch = Input.GetTouch(0);

					if(touch.phase == TouchPhase.Began) {
						currentPos = Input.GetTouch(0).position;
						if(setsRect.Contains(currentPos))
							isPressed = true;
					}
					// A stationary touch usually has a zero delta, so this mostly stops the strip.
					if(touch.phase == TouchPhase.Stationary) {
						currentPos = touch.position;
						if(isPressed && isSetScrollable) {
							isSetArranged = false;
						}
						speed = touch.deltaPosition.x;
					}
					if(touch.phase == TouchPhase.Moved) {
						currentPos = touch.position;
						if(isPressed && isSetScrollable) {
						
							isSetArranged = false;
							// The strip moves at two thirds of the finger delta, cut to a fifth
							// beyond the bounds; 30 px gives 20 units, or 4 past an edge.
							speed = touch.deltaPosition.x/1.5f;
							if(rectTransform.localPosition.x > X_MAX_VAL) {
								speed = speed / 5;
							} else if(rectTransform.localPosition.x < X_MIN_VAL) {
								speed = speed / 5;
							}
						}
					}
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						currentPos = touch.position;

					}
				}
				if(!setsRect.Contains(currentPos)) {
					if(isPressed) {

						speed = 0;
						// Number of pages scrolled. For example, x = -1300 gives 1.27, which snaps
						// to -1024. Page 2 is only a target in racing.
						float offset = -1*rectTransform.localPosition.x / 1024; 
						isPressed = false;
						// The ranges don't overlap, so at most one snap starts. Negative offsets
						// from overscroll past the first page fall under 0.5 and snap to 0.
						if(offset <= 0.5f) {
							arrageLevelSet(valOfLevelsSet[0]);
						} if(offset > 0.5f && offset < 1.5f) {
							arrageLevelSet(valOfLevelsSet[1]);
						} if(GameManager.gameType == GameManager.GameType.racing && offset >= 1.5f) {
							arrageLevelSet(valOfLevelsSet[2]);
						}
					}
				}

		} else {
			if(Input.GetMouseButtonDown(0)) {
				currentPos = Input.mousePosition;
				prevPos = currentPos;
				if(setsRect.Contains(currentPos))
					isPressed = true;
			}
			// Releasing the mouse, or the pointer leaving the rect, ends the drag and snaps.
			if(Input.GetMouseButtonUp(0) || !setsRect.Contains(currentPos)) {
				if(isPressed) {
					
					

					isPressed = false;
					float offset = -1*rectTransform.localPosition.x / 1024; 
					if(offset <= 0.5f) {
						arrageLevelSet(valOfLevelsSet[0]);
					} if(offset > 0.5f && offset < 1.5f) {
						arrageLevelSet(valOfLevelsSet[1]);
					} if(GameManager.gameType == GameManager.GameType.racing && offset >= 1.5f) {
						arrageLevelSet(valOfLevelsSet[2]);
					}
					print(offset);
				}
			}
			if(isPressed && isSetScrollable) {
				currentPos = Input.mousePosition;
				// Speed is the pointer's x movement since the last frame, cut to a third past the
				// bounds.
				deltaPos.x = currentPos.x - prevPos.x;
				speed = deltaPos.x;
				prevPos = currentPos;
				isSetArranged = false;
				if(rectTransform.localPosition.x > X_MAX_VAL) {
					speed = speed / 3;
				} else if(rectTransform.localPosition.x < X_MIN_VAL) {
					speed = speed / 3;
				}
			} else {
				speed = 0;
			}
		}

		// Applied every frame; speed stays 0 outside a drag, so iTween alone moves the strip then.
		rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x + speed, rectTransform.localPosition.y, rectTransform.localPosition.z);
	
	}


	/// <summary>
	/// Tweens linearly at 1500 units/s; from -1300 to -1024, the 276-unit gap takes 0.184 s.
	/// SetTheLevelPosition sets isSetArranged after the same time, and a zero distance sets it at
	/// once. The call is ignored during an arrow move.
	/// </summary>
	void arrageLevelSet(int targetPos) {
		if (!isButtonPressed) {
			float CONSTANT_SPEED = 1500;
			float distance = rectTransform.localPosition.x - targetPos;

			distance = distance > 0 ? distance : -1*distance;
			float dur = distance / CONSTANT_SPEED;

			StartCoroutine (SetTheLevelPosition (dur));
			if(dur == 0) {
				isSetArranged = true;
				return;
			}
			iTween.MoveTo(rectTransform.gameObject, iTween.Hash("position", new Vector3(targetPos, rectTransform.localPosition.y, rectTransform.localPosition.z), "isLocal", true, "time", dur, "easeType", iTween.EaseType.linear));

		}
	
	}

	IEnumerator SetTheLevelPosition(float dur) {
	
		yield return new WaitForSeconds (dur);
		isSetArranged = true;
	
	}

	public bool getIsSetArranged() {
	
		return isSetArranged;
	}

	public void rightButtonPressed() {

		if (isAlertInProgress == 1)
			return;
		print ("right.............");
		if (ButtonHandler.instance != null)
			ButtonHandler.instance.playButtonSound ();
		if (!isButtonPressed && isSetScrollable && !isPressed) {

			isButtonPressed = true;
			rightButtonCount ++;
			// Moves 1024 left from the current x, not from a snap target, over 0.4 s.
			float x = rectTransform.localPosition.x - 1024;
			float timee = 0.4f;
			iTween.MoveTo(rectTransform.gameObject, iTween.Hash("position", new Vector3(x, rectTransform.localPosition.y, rectTransform.localPosition.z), "isLocal", true, "time", timee, "easeType", iTween.EaseType.linear));
			StartCoroutine (allowButonPressedAfterDelay (timee));
		}
	}

	IEnumerator allowButonPressedAfterDelay(float dur) {
	
		// The extra 0.1 s holds the lock past the end of the 0.4 s tween.
		yield return new WaitForSeconds (dur + 0.1f);
	
		isButtonPressed = false;
	
	}

	public void leftButtonPressed() {

		if (isAlertInProgress == 1)
			return;

		print (isPressed);
		if (!isButtonPressed && isSetScrollable && !isPressed) {

			isButtonPressed = true;

	
			leftButtonCount ++;
			// Hidden at once; handleTouchButtons shows it again after the lock clears, if the
			// position calls for it.
			leftButton.gameObject.SetActive (false);
			float x = rectTransform.localPosition.x + 1024;
			float timee = 0.4f;
			iTween.MoveTo(rectTransform.gameObject, iTween.Hash("position", new Vector3(x, rectTransform.localPosition.y, rectTransform.localPosition.z), "isLocal", true, "time", timee, "easeType", iTween.EaseType.linear));
			StartCoroutine (allowButonPressedAfterDelay (timee));
		
			if (ButtonHandler.instance != null)
				ButtonHandler.instance.playButtonSound ();
		}
	
	}

	/// <summary>
	/// Sets arrow visibility from the strip's x: at or right of 0, only the right arrow shows; at
	/// or left of -1024, both show. Racing hides the right arrow at -2048; Challenge hides it from
	/// -1024 on. Later rules in the same call override earlier ones.
	/// </summary>
	void handleTouchButtons() {
	
		if (rectTransform.localPosition.x >= 0 && !isButtonPressed) {
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
		}

		if (rectTransform.localPosition.x <= valOfLevelsSet [1] && !isButtonPressed) {
			rightButton.gameObject.SetActive(true);
			leftButton.gameObject.SetActive(true);
		}

		if (GameManager.gameType == GameManager.GameType.racing) {
			if (rectTransform.localPosition.x >= valOfLevelsSet [1]) {
				rightButton.gameObject.SetActive(true);
			}
		
			if (rectTransform.localPosition.x <= valOfLevelsSet [2]) {
				rightButton.gameObject.SetActive(false);
			}
		}

		if (GameManager.gameType == GameManager.GameType.Challenge) {
			if(rectTransform.localPosition.x <= valOfLevelsSet [1]) {
				rightButton.gameObject.SetActive(false);
				leftButton.gameObject.SetActive(true);
			}
		}
	
	}

	public void setLevelDirectly(int levelNum) {

		if (isAlertInProgress == 1)
			return;
		ActiveLoadingImage (true);

		Application.LoadLevel ("level"+levelNum);
	
	}

	public void loadBikeSelectionScence() {
	
		ActiveLoadingImage (true);
		Application.LoadLevel ("BikeSelection");
	}

	public void setLevel (int levelNum) {

		if (isAlertInProgress == 1)
			return;
		if (ButtonHandler.instance != null)
			ButtonHandler.instance.playButtonSound ();
		StartCoroutine (CheckLevelStatus (levelNum));
	}

	IEnumerator CheckLevelStatus(int levelNum) {

		// Resumes no earlier than the next frame, after that frame's Update has set isSetArranged.
		yield return new WaitForSeconds (0.001f);
		// A negative stored value means locked and shows the alert; zero or more opens bike
		// selection.
		int selectedLvlStatus = (GameManager.gameType == GameManager.GameType.racing) ? PlayerPrefs.GetInt ("level" + levelNum) : PlayerPrefs.GetInt ("MP_Level_" + levelNum);
		if (isSetArranged) {
		
			if (selectedLvlStatus >= 0) {
				ActiveLoadingImage(true);
				selectedLevel = levelNum;
				isComingFromAreaScene = true;
				loadBikeSelectionScence();
			} else {
				showLevelLockedAlert ();
			}
		}

	}

	void ActiveLoadingImage(bool status) {
	
		if (loadingImage != null)
			loadingImage.gameObject.SetActive (status);
	
	}

	public void showLevelLockedAlert() {
	
		alertLevelLocked.gameObject.SetActive (true);
		isSetScrollable = false;
	}

	public void canceLevelLockedAlert() {
	
		alertLevelLocked.gameObject.SetActive (false);
		isSetScrollable = true;
	}

	/// <summary>
	/// Sprite choice: a negative value uses levelImgTexture[0]. Otherwise, with stars the value is
	/// capped at 3 and uses entry value+1 (1..4); without stars it always uses entry 1. Unlocked
	/// buttons also get a number label, sized 60 at 1024 wide and 120 at 2048, and each call adds
	/// another label.
	/// </summary>
	public void SetLevelImages() {
		print ("Lvl "+PlayerPrefs.GetInt (levelType+1));
		print (levelType);
		for (int i = 0; i < MAX_LEVEL; i++) {
			int value = PlayerPrefs.GetInt (levelType+(i+1));
			value = value > 3 ? 3 : value;
			if (value >= 0) {
				if (isStars) {
					levelsImage [i].sprite = levelImgTexture [value + 1];
				} else {
					levelsImage[i].sprite = levelImgTexture[1];
				}
				Transform text = Instantiate (textLeveNum, new Vector3(0,0,0), Quaternion.identity);
				text.SetParent (levelsImage [i].transform);
				RectTransform rect = text.GetComponent<RectTransform> ();
				rect.localPosition = new Vector3 (0, 20, 0);
				Text lbl = text.GetComponent<Text> ();
				lbl.fontSize = 60 * Screen.width / 1024;
				lbl.text = string.Empty + (i + 1);


			} else {
				levelsImage [i].sprite = levelImgTexture[0];
			}
		
		}
	
	}

	public void DisableHelpAlert() {
	
		StartCoroutine (DisableAlert (alertType));
	}

	/// <summary>
	/// Slides the alert out over 1 s, then hides it and releases the input block.
	/// </summary>
	IEnumerator DisableAlert(int type) {
	
		Vector3 pos = new Vector3 (-Screen.width, alert.localPosition.y, alert.localPosition.z);
		iTween.MoveTo (alert.gameObject, iTween.Hash ("position",pos, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		yield return new WaitForSeconds (1f);
		alert.gameObject.SetActive (false);
		isAlertInProgress = 0;
	}
}
