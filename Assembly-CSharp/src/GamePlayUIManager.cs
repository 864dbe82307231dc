/*
 * Runs the gameplay HUD and the end-of-run menus for both numbered levels and endless scenes.
 * Awake works out the level number, chooses between the help screen and the live interface, and
 * lays out the score label for the mode. Static fields such as isGameStart, score, coinsCollected
 * and WIN_STATUS are state shared with other classes. WIN_STATUS makes sure only the first win or
 * loss of a run opens a menu, and restartFromCheckPoint sets it back to 0. The rewarded-video flow
 * stores a RewardType in WatchVideoToContinue or WatchVideoToSkipLevel, and OnAdRewarded acts on
 * it when the video closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;


public class GamePlayUIManager : MonoBehaviour {

	/// <summary>
	/// Static, so the choice made before launching a rewarded video is still there when
	/// OnAdRewarded runs on close.
	/// </summary>
	private enum RewardType{none=0,continueGame=1, skipLevel=2};
	private static RewardType rewardType;
	/// <summary>
	/// Each event starts as an empty lambda, so invoking it with no subscribers does not throw a
	/// NullReferenceException.
	/// </summary>
	public static System.Action OnRestartGame = () => {};
	public static System.Action OnRestartGameAfterPause  = () => {};
	public static System.Action OnLevelCompleted = () => {};
	public static System.Action OnLoadedFirstScene = () => {};
	public static System.Action OnLoadedNextLevel = () => {};
	public static System.Action OnPlayerDead = () => {};
	public static System.Action OnRestartFromCheckPoint = () => {};
	public static System.Action OnDeactiveHelpScreen = () => {};
	public Image helpScreen;
	public Image rightButton;
	public Image leftButton;
	public Transform loadingBg,
				blackBg,
				gameplayInterface,
				pauseMenu,
				gameWinMenu,
				gameLooseMenu;

	public Transform leftFrame,rightFrame;
	public Text resumeText,
				scoreText,
				levelText,
				coinText;

	public bool isFrameHorizontal = true;
	private Vector3 alertNewScale, newTargetPosition, pauseMenuPosition;
	public bool skipLevel=true;

	public static GamePlayUIManager instance;
	public static int score;
	/// <summary>
	/// Indexed by selectedLevel - 1 (level 1 reads index 0) and used as the base threshold for
	/// racing stars; MP_MIN_SCORE_PER_LEVEL plays the same role for Challenge.
	/// </summary>
	public int[] MIN_SCORE_PER_LEVEL;
	public int[] MP_MIN_SCORE_PER_LEVEL;
	/// <summary>
	/// Gives the total in the "collected/total" coin label, read at index selectedLevel - 1.
	/// </summary>
	public int[] COINS_PER_LEVEL;
	public static int GIVE_FLIP_SCORE = 1;
	private static int bonus;
	/// <summary>
	/// Gap between star thresholds: 5 by default, lowered to 2 in Start for Challenge games.
	/// </summary>
	private int STAR_CONSTANT_VAL;

	/// <summary>
	/// prevScore and prevCoins hold the values last written to the labels, so setLabels rewrites
	/// text only when something changed.
	/// </summary>
	public static int prevScore,prevCoins, coinsCollected;
	public static int selectedLevel;
	public static bool isGameStart;

	public bool isRepositionedBike;
	public Vector3 newBikePos;

	/// <summary>
	/// 0 while a run is in progress; set to 1 as soon as a win or loss menu is triggered, which
	/// blocks any later trigger.
	/// </summary>
	public static int WIN_STATUS;
	public static string TOTAL_COINS;
	private bool isEndless;
	private float DELAY_TIME_FOR_AD;
	public static float timeTaken;
	[HideInInspector]public float delayForCrashedAlert;

	//Public variables for endless
	public Text bonusScore;
	private Vector3 bonusPos;
	public static float wheelieTime;
	public Transform endlessGameOver, endlessAlert, endlessCrash,nextLevelButton;
	public Sprite[] helpTextures;
	public static int chanceCount;
	public Transform skipButton;
	public UnityEngine.UI.Button[] alertNonInteractableButtons;

	void Awake(){
		delayForCrashedAlert = 1f;
		DELAY_TIME_FOR_AD = 0.25f;
		timeTaken = 0;
		chanceCount = 0;
		FollowPlayer.count=0;
		bonusPos = bonusScore.rectTransform.localPosition;

		GIVE_FLIP_SCORE = 1;
		TOTAL_COINS = "totalCoins";
		instance = this;

		STAR_CONSTANT_VAL = 5;
		// Endless scenes are recognised by name, and isEndless then steers the help screen, the
		// score layout and the score and coin reset below.
		if (Application.loadedLevelName.Contains("Endless")) {
			selectedLevel = 2;
			isEndless = true;
		}


		if(ScrollLevel.isComingFromAreaScene){
			SetActiveGamePlayInterface(false);
			isGameStart=false;
			levelText.text  = "Level "+ScrollLevel.selectedLevel;
			selectedLevel = ScrollLevel.selectedLevel;
		}else{
			// Concatenates every digit in the scene name, so "Level12" gives "12" and 12; a name
			// with no digits leaves num at 0.
			string name = Application.loadedLevelName;
			string nString = string.Empty;
			int num=0;
			for(int i=0;i<name.Length;i++){
				if(char.IsDigit(name[i])){nString += name[i];}
			}
			if(nString.Length>0){num = int.Parse(nString);}
			levelText.text  = "Level "+num;
			selectedLevel = num;
			// Level 1 and endless scenes start with the interface hidden and isGameStart false,
			// waiting for setDeactiveHelpScreen.
			if(!isEndless && selectedLevel != 1) {
				SetActiveGamePlayInterface(true);
				isGameStart = true;
			}
			else {
				isGameStart = false;
				SetActiveGamePlayInterface(false);
			}
		}
		
		// The help screen is only for level 1 and endless. If BikeController.crashed is still set
		// after a reload, it is skipped and play resumes at once.
		if (selectedLevel != 1 && !isEndless) {
			helpScreen.gameObject.SetActive (false);
			gameplayInterface.gameObject.SetActive (true);
		}
		else {
			gameplayInterface.gameObject.SetActive (false);
			if (BikeController.crashed){
				isGameStart = true;
				helpScreen.gameObject.SetActive (false);
				SetActiveGamePlayInterface (true);
			}
			else {
				helpScreen.gameObject.SetActive (true);
				helpScreen.sprite = isEndless ? helpTextures [1]:helpTextures [0];
			}
		}

		// Endless uses COINS_PER_LEVEL index 0, hides the level and coin labels, and shows a large
		// bold score 20 units lower.
		if (isEndless) {
			selectedLevel = 1;
			levelText.gameObject.SetActive (false);
			coinText.gameObject.SetActive (false);
			scoreText.text = string.Empty + score;
			scoreText.rectTransform.position = new Vector3 (scoreText.rectTransform.position.x, scoreText.rectTransform.position.y-20,
				scoreText.rectTransform.position.z);
			scoreText.fontSize = 105;
			scoreText.fontStyle = FontStyle.Bold;
			BikeController.crashed = false;
			score = 0;
			coinsCollected = 0;
		}
		else {
			scoreText.text =  "Score : "+score;
			scoreText.fontSize = 45;
			scoreText.fontStyle = FontStyle.Normal;
		}
		coinText.text = string.Empty + coinsCollected + "/" + COINS_PER_LEVEL [selectedLevel - 1];

		WIN_STATUS = 0;
		// After a crash reload in a numbered level, score and coins are kept rather than zeroed.
		if (!BikeController.crashed) {
			score = 0;
			coinsCollected = 0;
		}

		// Any value other than "ON", including a missing key, turns sound off.
		if (PlayerPrefs.GetString ("SOUND")=="ON") {
			SoundSetting.isSoundOn = true;
		}else{
			SoundSetting.isSoundOn = false;
		}
	}

	/// <summary>
	/// Acts only when the video ended as Rewarded. Continue adds one to chanceCount and restarts
	/// from the checkpoint; skip writes progress and returns to AreaScene. The status is always
	/// reset to None, so a later close is not handled twice.
	/// </summary>
	void OnAdRewarded(){
		if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded) {
			if (rewardType == RewardType.continueGame) {
				Debug.Log ("continue... ");
				chanceCount++;
				restartFromCheckPoint ();
			}else if (rewardType == RewardType.skipLevel) {
				// Moves the next level's key off -1, the value ShowGameLost requires before it
				// offers the skip button.
				PlayerPrefs.SetInt ("level" + (selectedLevel + 1), 0);
				BikeController.crashed = false;
				Application.LoadLevel ("AreaScene");
			}
			rewardType = RewardType.none;
		}
		JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.None;
	}

	void OnDestroy(){
		GoogleMobileAd.OnRewardedVideoAdClosed -= OnAdRewarded;
		LoadingBar.OnLoadingCompleted -= On_Loading_Completed;
	}

	void Start(){
		// Both subscriptions are removed in OnDestroy, so the handlers stop running once this
		// object is gone.
		GoogleMobileAd.OnRewardedVideoAdClosed += OnAdRewarded;
		LoadingBar.OnLoadingCompleted += On_Loading_Completed;

		resumeText.enabled = false;
		openDoor();

		pauseMenuPosition = pauseMenu.position;
		
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, Application.loadedLevelName);
		
		SoundManger.instance.EngineSound();
		
		if(GameManager.gameType == GameManager.GameType.Challenge){
			// With a gap of 2 instead of 5, three stars need only 5 points over the minimum
			// instead of 11.
			STAR_CONSTANT_VAL = 2;
		}
	}

	void Update(){
		setLabels();
	}

	void On_Loading_Completed ()
	{
		// delay adds 0.1 s, so play starts about 0.11 s after loading ends.
		startGameAfterDelay(0.01f);
	}

	public void RestartGame(){
		OnRestartGame ();
		DisableResponseAlerts ();
	}

	public void DisableResponseAlerts(){
		blackBg.gameObject.SetActive (false);
		loadingBg.gameObject.SetActive (false);
	}

	public void startGameAfterDelay(float dur){
		StartCoroutine(delay(dur));
	}

	IEnumerator delay(float dur){
		
		yield return new WaitForSeconds(dur+0.1f);
		// Level 1 is never started here; it starts when the help screen is dismissed.
		if(selectedLevel != 1){
			SetActiveGamePlayInterface(true);
		    isGameStart = true;
		    print ("gamestart");
		}
	}

	public void PauseTheGame(){
		blackBg.gameObject.SetActive (true);
		gameplayInterface.gameObject.SetActive (false);
		pauseMenu.gameObject.SetActive (true);
		gameWinMenu.gameObject.SetActive (false);
		gameLooseMenu.gameObject.SetActive (false);
		// Time nearly stops, so physics and WaitForSeconds-based coroutines barely move while
		// paused.
		Time.timeScale = 0.00001f;
		isGameStart =false;
		SoundManger.instance.PauseEngineSound();
	}

	/// <summary>
	/// Must be run with StartCoroutine. WIN_STATUS is set before the first yield, so a second call
	/// made during the delay does nothing. Alert buttons stay non-interactable until the menu is
	/// shown.
	/// </summary>
	public IEnumerator ShowGameLost(){
		if(WIN_STATUS ==0){
			OnPlayerDead();
			BikeController.instance.crashedValue = 1;

			for(int i=0;i< alertNonInteractableButtons.Length;i++){
				alertNonInteractableButtons[i].interactable = false;
			}
			WIN_STATUS = 1;
			yield return new WaitForSeconds(0.1f);
			BikeController.instance.body.isKinematic = true;
			if (!isEndless) {
				JCBridge.LaunchAdInterstitial();
			}
			// Waits 0.25 s only when an interstitial is ready; otherwise it continues immediately.
			float delayForAd = GoogleMobileAd.IsInterstitialReady ? DELAY_TIME_FOR_AD : 0;
			yield return new WaitForSeconds (delayForAd);

			blackBg.gameObject.SetActive (true);
			if (!isEndless) {
				// The skip button needs the skipLevel flag, a ready rewarded video, and the next
				// level's key still at -1.
				if (skipLevel && GoogleMobileAd.IsRewardedVideoReady && PlayerPrefs.GetInt ("level" + (selectedLevel + 1)) == -1) {
						skipButton.gameObject.SetActive (true);
				} else {
					skipButton.gameObject.SetActive (false);
				}
				gameLooseMenu.gameObject.SetActive (true);
			}else {
				// Endless allows one rewarded continue per run. chanceCount is reset in Awake, and
				// after one continue a crash goes straight to game over.
				if (GoogleMobileAd.IsRewardedVideoReady && chanceCount < 1) {
					endlessCrash.gameObject.SetActive (true);
				}else {
					endlessGameOver.gameObject.SetActive (true);
				}
			}
			gameplayInterface.gameObject.SetActive (false);
			pauseMenu.gameObject.SetActive (false);
			gameWinMenu.gameObject.SetActive (false);
			isGameStart = false;
			SoundManger.instance.PauseEngineSound();

			for(int i=0;i< alertNonInteractableButtons.Length;i++){
				alertNonInteractableButtons[i].interactable = true;
			}
		}
	}

	public void ShowGameWinALert(bool isPlrWin){
		if(WIN_STATUS ==0)
		{
			// Logs the distance travelled along x since the bike's start position.
			print("***Length "+ (-1*(BikeController.plrStartingPos.x - BikeController.instance.body.transform.position.x)));
			WIN_STATUS =1;
			for(int i=0;i< alertNonInteractableButtons.Length;i++){
				alertNonInteractableButtons[i].interactable = false;
			}
			OnLevelCompleted ();
			// OnLevelCompleted fires right away; the menu itself appears only after the delays in
			// ShowGameWinALertDelay.
			StartCoroutine(ShowGameWinALertDelay(isPlrWin));
		}
	}

	IEnumerator ShowGameWinALertDelay(bool isPlrWin){

		// Key prefix is "level" for racing and "MP_Level_" for other modes, so keys look like
		// "level3".
		string levelType = GameManager.gameType == GameManager.GameType.racing ? "level":"MP_Level_";
		int nextLevelStats =0;
		string str = string.Empty;
		int gotstars = 0;
		if(isPlrWin)
		{
			nextLevelStats = PlayerPrefs.GetInt(levelType + (selectedLevel+1));
			// Only a negative value is raised to 0, so a next level that already holds a star
			// count keeps it.
			if(nextLevelStats < 0){
				PlayerPrefs.SetInt(levelType + (selectedLevel+1),0);
			}

			Instantiate(BikeController.instance.winEffect, BikeController.instance.body.transform.position, Quaternion.identity);
			Instantiate(BikeController.instance.winEffect, BikeController.instance.body.transform.position, Quaternion.identity);
			Instantiate(BikeController.instance.winEffect, BikeController.instance.body.transform.position, Quaternion.identity);

			nextLevelButton.gameObject.SetActive(true);
			str = "You Won !";

			int prevStars = PlayerPrefs.GetInt(levelType + selectedLevel);

			if(GameManager.gameType == GameManager.GameType.racing){
				// Example with a minimum of 100 and a gap of 5: a score of 100 gives 0 stars,
				// 101–105 gives 1, 106–110 gives 2, and 111 or more gives 3. Game types other than
				// racing and Challenge keep 0.
				gotstars = score> MIN_SCORE_PER_LEVEL[selectedLevel-1] ? 
				score> MIN_SCORE_PER_LEVEL[selectedLevel-1]+STAR_CONSTANT_VAL ? 
				score> MIN_SCORE_PER_LEVEL[selectedLevel-1]+STAR_CONSTANT_VAL*2 ? 3:2:1:0;
			}else if(GameManager.gameType == GameManager.GameType.Challenge){
				gotstars = score> MP_MIN_SCORE_PER_LEVEL[selectedLevel-1] ? 
				score> MP_MIN_SCORE_PER_LEVEL[selectedLevel-1]+STAR_CONSTANT_VAL ? 
				score> MP_MIN_SCORE_PER_LEVEL[selectedLevel-1]+STAR_CONSTANT_VAL*2 ? 3:2:1:0;	
			}
			print("gotstars "+gotstars);
			// Saves the result only if it is at least the stored best; an equal count rewrites the
			// same value.
			if(gotstars >= prevStars)
			{
				PlayerPrefs.SetInt(levelType + selectedLevel,gotstars);
			}


			
		}
		else {

			nextLevelButton.gameObject.SetActive(false);
			str = "You Lost";
		}

		for(int i=0; i<BikeController.instance.winEffects.Length; i++) {
			BikeController.instance.winEffects[i].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.25f);

		// Stops and saves the opponent recording before the menu appears.
		if(RecordingManager.instance != null && RecordingManager.instance.isOpponentRecording) {
			RecordingManager.instance.StopRecording(RecordingManager.instance.opponentFileName);
			RecordingManager.instance.SaveRecording(RecordingManager.instance.opponentFileName, false, RecordingManager.instance.opponentFileName);
		}

		// Together with the 0.25 s wait above, the menu appears about 2.25 s after the win, plus
		// the interstitial wait.
		yield return new WaitForSeconds(2.0f);

		//Call ads to out interstitial
		JCBridge.LaunchAdInterstitial();

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, Application.loadedLevelName);

		float delayForAd = GoogleMobileAd.IsInterstitialReady ? DELAY_TIME_FOR_AD : 0;
		yield return new WaitForSeconds (delayForAd);

		SoundManger.instance.PauseEngineSound();

		blackBg.gameObject.SetActive(true);
		gameWinMenu.gameObject.SetActive(true);
		// LevelCompleted types this heading, counts the score up from 0 and animates the stars;
		// the description is left empty.
		gameWinMenu.GetComponent<LevelCompleted>().setString(str,string.Empty);
		gameWinMenu.GetComponent<LevelCompleted>().setScore();

		gameWinMenu.GetComponent<LevelCompleted>().setStars(gotstars);

		gameplayInterface.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
		print("Win");
		
		for(int i=0;i< alertNonInteractableButtons.Length;i++){
			alertNonInteractableButtons[i].interactable = true;
		}

		print("....Win");
	}

	

	/// <summary>
	/// Every overlay is hidden, and only the interface follows status. Passing true also sets
	/// isGameStart, while false leaves it as it was.
	/// </summary>
	public void SetActiveGamePlayInterface(bool status){
		blackBg.gameObject.SetActive(false);
		endlessCrash.gameObject.SetActive (false);
		gameplayInterface.gameObject.SetActive(status);
		endlessGameOver.gameObject.SetActive (false);
		pauseMenu.gameObject.SetActive(false);
		gameWinMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
		if(status)
		{
			isGameStart = true;
			print ("gamestart");
		}
	}

	/// <summary>
	/// In endless, the new bike appears 3 units above the crashed body and ramps are re-shown.
	/// WIN_STATUS returns to 0 so the next crash can open a menu again, and WaitToRegenerateBike
	/// turns physics back on after about 0.7 s.
	/// </summary>
	public void restartFromCheckPoint(){
		print("CheckPoint");
		isGameStart = false;
		BikeController.instance.crashedValue = 0;
		if (isEndless) {
			GameManager.newBikePos = new Vector3 (BikeController.instance.body.position.x, BikeController.instance.body.position.y + 3, 
				BikeController.instance.body.position.z);
			RampManager.instance.HideAllRamps (false);
		}
		BikeController.instance.characterRagdoll.SetActive(false);
		SetActiveGamePlayInterface (true);
		GameManager.instance.GenrateNewBike();

		SoundManger.instance.EngineSound();

		WIN_STATUS = 0;
		StartCoroutine(WaitToRegenerateBike());
		OnRestartFromCheckPoint();
	}

	IEnumerator WaitToRegenerateBike(){
		float i = 0;
		// Adds up scaled frame time until 0.7 s have passed, so a near-zero timeScale would
		// stretch this wait.
		while (i < 0.7f) {
			i += Time.deltaTime;
			yield return 0;
		}
		print ("......................");
		isGameStart = true;
		BikeController.instance.body.isKinematic = false;
		BikeController.crashed = false;
		print ("gamestart");
	}

	public void closeDoor(){
		// Stopping any running tween first keeps a new move from competing with an old one; both
		// frames meet at screen centre in 0.5 s.
		iTween.Stop(leftFrame.gameObject);
		iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position",new Vector3(Screen.width/2f, Screen.height/2f, 0),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
		
		iTween.Stop(rightFrame.gameObject);
		iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position",new Vector3(Screen.width/2f, Screen.height/2f, 0),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
	}

	public void openDoor(){
		// Horizontal frames move one screen width left and right of this object; vertical frames
		// move one screen height up and down.
		if(isFrameHorizontal){
			iTween.Stop(leftFrame.gameObject);
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position",new Vector3(transform.position.x-Screen.width, transform.position.y,transform.position.z),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
			
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position",new Vector3(transform.position.x+Screen.width, transform.position.y,transform.position.z),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
		}else{
			iTween.Stop(leftFrame.gameObject);
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position",new Vector3(transform.position.x, transform.position.y+Screen.height,transform.position.z),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
			
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position",new Vector3(transform.position.x, transform.position.y-Screen.height,transform.position.z),"time",0.5f,"easetype",iTween.EaseType.easeInSine));
		}
	}

	void setLabels(){
		if(coinsCollected != prevCoins){
			coinText.text = string.Empty + coinsCollected + "/" + COINS_PER_LEVEL [selectedLevel - 1];
			prevCoins = coinsCollected;
		}
		if (!isEndless) {
			if (score != prevScore) {
				scoreText.text = "Score : " + score;
				prevScore = score;
			}
		}else {
			// In endless, any score change shrinks the score label to 0. The bonus text flies to
			// it in 0.1 s, the label pops back to full size over 0.75 s, and DeactiveBonusScore
			// writes the new number after 0.15 s.
			if (prevScore != score) {
				scoreText.rectTransform.localScale = new Vector3 (0, 0, 0);
				bonusScore.text = GIVE_FLIP_SCORE + " +";
				iTween.Stop (bonusScore.gameObject);
				bonusScore.gameObject.SetActive (true);
				bonusScore.rectTransform.localPosition = bonusPos;
				iTween.MoveTo (bonusScore.gameObject, iTween.Hash ("position", scoreText.rectTransform.localPosition, "time", 0.1f, 
						"easeType", iTween.EaseType.easeInSine, "isLocal", true));

				iTween.ScaleTo (scoreText.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.75f, 
					"easeType", iTween.EaseType.easeOutBack,"isLocal",true));
				prevScore = score;
				StartCoroutine (DeactiveBonusScore ());
			}
		}
	}

	IEnumerator DeactiveBonusScore(){
		yield return new WaitForSeconds (0.15f);
		bonusScore.text = string.Empty;
		scoreText.text = string.Empty + score;
		bonusScore.gameObject.SetActive (false);
	}

	/// <summary>
	/// Dismissing the help screen is how level 1 and endless scenes actually start play.
	/// </summary>
	public void setDeactiveHelpScreen(){
		helpScreen.gameObject.SetActive(false);
		gameplayInterface.gameObject.SetActive(true);
		isGameStart = true;
		OnDeactiveHelpScreen ();
	}

	public void WatchVideoToContinue(){
		// The choice is kept until OnAdRewarded reads it and resets it to none.
		rewardType = RewardType.continueGame;
		JCBridge.LaunchRewardVideoAd();
	}

	public void WatchVideoToSkipLevel(){
		rewardType = RewardType.skipLevel;
		JCBridge.LaunchRewardVideoAd();
	}

	public void GameOverEndless(){
		// Changes the endless crash prompt into the game-over panel after the same interstitial
		// wait used elsewhere.
		JCBridge.LaunchAdInterstitial();
		StartCoroutine (LaunchGameOver ());
	}

	IEnumerator LaunchGameOver(){
		float delayForAd = GoogleMobileAd.IsInterstitialReady ? DELAY_TIME_FOR_AD : 0;
		yield return new WaitForSeconds (delayForAd);
		endlessCrash.gameObject.SetActive (false);
		endlessGameOver.gameObject.SetActive (true);
	}
}
