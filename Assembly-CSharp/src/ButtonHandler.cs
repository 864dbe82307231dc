/*
 * Singleton of UI button callbacks. Driving buttons forward to BikeController, and pause and
 * resume change Time.timeScale. Most navigation buttons go through loadTargetScene, which plays
 * the click sound, shows the loading image, waits part of the sound in real time and then loads a
 * scene. playButtonSound needs Start to have run, since the AudioSource is fetched there.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour
{
	public RawImage loadingImage, nextLevelLoadingImage;


	public AudioClip buttonSound;

	enum LoadScene
	{
		none,
		helpScene,
		firstScene,
		upgradeScene,
		areaScene,
		nextLevel,
		bikeSelectionScene
	}

	public static ButtonHandler instance;
	int xVal;

	AudioSource audio;

	public static bool isPressedable = false;
    /// <summary>
    /// Highest level number; the next-level path clamps to it.
    /// </summary>
    private int MAX_LEVEL = 30;
	LoadScene loadScene;

	void Awake()
	{
		instance = this;
        MAX_LEVEL = 30;

        if (loadingImage != null)
		{
			ActiveLoadingImage(false);
		}

		if (nextLevelLoadingImage != null)
		{
			nextLevelLoadingImage.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start()
	{
		audio = GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void rightButtonDown()
	{

		BikeController.instance.setAccelerate(true);
		xVal = 1;
	}

	/// <summary>
	/// Releasing accelerate also clears steering and the x input so the bike stops turning.
	/// </summary>
	public void rightButtonUp()
	{
		BikeController.instance.setAccelerate(false);
		BikeController.instance.setleftORright(false);
		BikeController.instance.inputXValue = 0f;
	}

	public void onSelectBikeAfterDeath()
	{

	}

	public void leftButtonDown()
	{
		BikeController.instance.setBrake(true);

	}

	public void leftButtonUp()
	{
		BikeController.instance.setBrake(false);
	}

	/// <summary>
	/// Time scale is restored first because this can be called from the paused menu.
	/// </summary>
	public void LoadFirstScene()
	{
		Time.timeScale = 1;
		ActiveLoadingImage(true);
		GamePlayUIManager.OnLoadedFirstScene();
		StartCoroutine(loadTargetScene(LoadScene.firstScene));
	}

	public void loadUpgradeScene()
	{
		StartCoroutine(loadTargetScene(LoadScene.upgradeScene));
	}

	public void LoadHelpScene()
	{
		StartCoroutine(loadTargetScene(LoadScene.helpScene));
	}

	public void LoadAreaScene()
	{
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}

	public void LoadBikeSelectionScene()
	{
		StartCoroutine(loadTargetScene(LoadScene.bikeSelectionScene));
	}

	public void loadNextLevel()
	{
		ScrollLevel.isComingFromAreaScene = true;
		GamePlayUIManager.OnLoadedNextLevel();
		StartCoroutine(loadTargetScene(LoadScene.nextLevel));
	}

	public void unlockNextLevel()
	{
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}

	public void PauseTheGame()
	{
		// Pausing works only during live play. The tiny time scale nearly freezes the game, and
		// ResumeTheGame, LoadFirstScene and several load paths set it back to 1.
		if(!BikeController.crashed && GamePlayUIManager.WIN_STATUS == 0)
        {
			playButtonSound();
			JCBridge.LaunchAdInterstitial();
			GamePlayUIManager.instance.PauseTheGame();
			Time.timeScale = 0.000001f;
		}
		
	}
	public void LoadFirstSceneWithAlert()
	{
		playButtonSound();
		ActiveLoadingImage(true);
	}

	public void ResumeTheGame()
	{
		playButtonSound();
		SoundManger.instance.EngineSound();
		GamePlayUIManager.instance.SetActiveGamePlayInterface(true);
		Time.timeScale = 1f;
	}

	public void RestartGameNormal()
	{
		playButtonSound();
		Time.timeScale = 1;
		GamePlayUIManager.instance.RestartGame();

		ActiveLoadingImage(true);
		// Reloads the current scene by index after restoring normal time.
		Application.LoadLevel(Application.loadedLevel);
		print("REstart");
	}

	IEnumerator resetTimeScaleAfterDelay(float tm)
	{
		yield return new WaitForSeconds(tm);
		Time.timeScale = 1;
		print("resetTimeScaleAfterDelay ");
	}
    public void AlertCancel()
    {
        playButtonSound();
        GamePlayUIManager.instance.DisableResponseAlerts();
    }
	public void AfterFinishedAlllevelStartNew()
	{
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
	}

	void ActiveLoadingImage(bool status)
	{
		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(status);
		}
	}

	public void playButtonSound()
	{
		// Plays only when sound is enabled; PlayOneShot lets rapid taps overlap.
		if (SoundSetting.isSoundOn)
		{
			audio.PlayOneShot(buttonSound);
			print("play");
		}
	}

	IEnumerator loadTargetScene(LoadScene scn)
	{
        // No navigation while an alert is showing.
        if(Effects.isAlertActived == 1 || ScrollLevel.isAlertInProgress ==1)
        {
			yield break;
        }
		playButtonSound();
		ActiveLoadingImage(true);
		// Realtime wait so it still ends while the game is paused; for example, a 0.4 s click
		// waits 0.3 s before the load.
		yield return new WaitForSecondsRealtime(buttonSound.length*0.75f);
		switch (scn)
        {
			
			case LoadScene.firstScene:
				Time.timeScale = 1;
				Application.LoadLevel("FirstScene");

				break;
			case LoadScene.nextLevel:
				Time.timeScale = 1;
				// Next level after the one just played, clamped to the limit: finishing level 30
				// gives 31, which becomes 30. The bike picker loads before the level itself.
				ScrollLevel.selectedLevel = GamePlayUIManager.selectedLevel + 1;
                if (ScrollLevel.selectedLevel > MAX_LEVEL)
                {
					ScrollLevel.selectedLevel = MAX_LEVEL;
                }
				Application.LoadLevel("BikeSelection");
				break;
			case LoadScene.areaScene:
				ActiveLoadingImage(true);
				Application.LoadLevel("AreaScene");
				break;

			case LoadScene.bikeSelectionScene:
				ActiveLoadingImage(true);
				Application.LoadLevel("BikeSelection");
				break;
			case LoadScene.helpScene:
				// Help opens only when isPressedable is set; otherwise the loading image shown
				// above is hidden again.
				if (isPressedable)
				{
					ActiveLoadingImage(true);
					Application.LoadLevel("HelpScene");
				}
				else
				{
					ActiveLoadingImage(false);
				}
				break;
			// Upgrades share the bike selection scene.
			case LoadScene.upgradeScene:
				Time.timeScale = 1;
				Application.LoadLevel("BikeSelection");
				break;

		}


	}

	public void onRemoveAds()
    {
        // Buys product 1 only when no purchase is pending and ads are not yet marked removed.
        if (JCBridge.inAppRequest == 0 && JCBridge.isAdsRemovedVal == 0)
        {
			

			JCBridge.BuyInAppNumber(1);
			print("Sending in App Request...1");
		}
		else
		{
			print("Already ads Removed");
		}
        
    }

}
