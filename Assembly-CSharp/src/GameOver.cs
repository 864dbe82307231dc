/*
 * Runs the game-over screen: it saves a new best flip score, shows a "Best Score" banner and
 * reports the score to a leaderboard, then animates the best and current scores. Awake hides and
 * disables the action buttons. They scale in and become interactable only when TypeScore finishes
 * counting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	
	public Text txt_gameoverHeading;
	public Text txt_currentScore;
	public Text txt_BestScore;

	public static GameOver instance;
	public Transform  newRecordScore;

	public Text score, bestScore;

	public Button[] nonIntractableButtons;

	void Awake(){
		instance = this;

		// Disabling the buttons in Awake keeps them unusable while the score animation runs.
		for(int i=0;i<nonIntractableButtons.Length;i++){
			nonIntractableButtons[i].gameObject.SetActive (false);
			nonIntractableButtons[i].interactable = false;
		}
	}

	void Start () {

		print ("STarttt");

		newRecordScore.gameObject.SetActive (false);
		float delay = 0f;
		// A record needs at least 1 point and must beat the saved best; it is saved before
		// TypeScore starts, so the best label already shows the new value.
		if (GamePlayUIManager.score >= 1 && GamePlayUIManager.score > PlayerPrefs.GetInt ("BestFlipScore")) {
			
			PlayerPrefs.SetInt ("BestFlipScore", GamePlayUIManager.score);
			delay = 0.1f;
			StartCoroutine (ShowRecord (1, delay));

			print ("LocalGCManager.agent "+LocalGCManager.agent);

			// Reporting is skipped when no leaderboard agent exists.
			if(LocalGCManager.agent!=null)
				{
				LocalGCManager.agent.ReportScore(GamePlayUIManager.score, LocalGCManager.LEADERBOARD_ID);
				print("LocalGCManager.score "+GamePlayUIManager.score);
			}
		}


		StartCoroutine (TypeScore ());

	}

	void Update () {
	
	}

	public void LaunchGameOver (string heading) {
		txt_gameoverHeading.text = heading;
	}
		
	IEnumerator TypeScore () {
		
		bestScore.text = string.Empty;
		txt_BestScore.gameObject.SetActive (false);

		txt_BestScore.gameObject.SetActive (true);
		bestScore.text = string.Empty + PlayerPrefs.GetInt ("BestFlipScore");
		bestScore.rectTransform.localScale = new Vector3 (1.5f,1.5f,1.5f);
		iTween.ScaleTo(bestScore.gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time",0.5f, "easeType",iTween.EaseType.easeOutBack, "isLocal",true));

		int val = GamePlayUIManager.score;
		float sec = 1;
		// The count-up is spread over roughly one second: for a score of 4, dur is 0.25 and the
		// loop shows 0 to 4, five steps of 0.275 s each, about 1.4 s in total.
		float dur = sec / val;
		print (GamePlayUIManager.score);
		score.text = "0";

		// A score of 0 skips the count and leaves "0" shown.
		if (val >= 1) {
			for (int i = 0; i<=val; i++) {
				score.rectTransform.localScale = new Vector3 (1.2f,1.2f,1.2f);
				iTween.ScaleTo(score.gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time",dur, "easeType",iTween.EaseType.easeOutBack, "isLocal",true));

				score.text = string.Empty + i;
				yield return new WaitForSeconds (dur*1.1f);
			}
		}


		for (int i = 0; i < nonIntractableButtons.Length; i++) {
			print("nonIntractableButtons....."+val);
			// Buttons grow from zero over 0.75 s; they become interactable as soon as the tweens
			// start, not when they end.
			nonIntractableButtons [i].transform.localScale = Vector3.zero;
			nonIntractableButtons [i].gameObject.SetActive (true);

			iTween.ScaleTo (nonIntractableButtons [i].gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.75f, "easeType", iTween.EaseType.easeOutBack, "isLocal", true));

		}

		for (int i = 0; i < nonIntractableButtons.Length; i++) {
			nonIntractableButtons [i].interactable = true;
		}

		print ("Val....."+val);
	}

	IEnumerator ShowRecord (int val, float delay) {
		yield return new WaitForSeconds (delay);
		float dur = 0.5f;
		// Only val 1 shows the banner, which shrinks from three times its size to normal over 0.5
		// s.
		if (val == 1) {
            newRecordScore.GetChild (0).gameObject.GetComponent<Text>().text = "Best Score \n" + PlayerPrefs.GetInt("BestFlipScore");
			newRecordScore.gameObject.SetActive (true);
			newRecordScore.GetComponent<RectTransform> ().localScale = new Vector3 (3f, 3f, 3f);

			iTween.ScaleTo (newRecordScore.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", dur, "easeType", iTween.EaseType.easeOutBack, "isLocal", true));

		}
	}
}
