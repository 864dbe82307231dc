/*
 * Animates the result panel. setString clears the labels and types the heading one character every
 * 0.15 s, then starts the description blinking. setScore counts the shared score up in steps of
 * 50, and setStars pops in up to three filled stars. Start hides all filled stars, and since
 * ScrollLevel.isStars is set true before each check here, the star branches always run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelCompleted : MonoBehaviour {

	public RawImage[] emptyStarsArray,filledStarsArray;

	public Image[] buttonsArray;

	public Text headingLabel,levelScore, descriptionLabel;

	public AudioClip tickSound,hitSound;

	private string headingStr;
	private string descriptionStr;

	private bool notExecuted;
	private Vector3 actualScale;
	public Transform bestTimeBadge;
	
	// Use this for initialization
	void Start () {
		notExecuted = true;
		actualScale = transform.localScale;
		ScrollLevel.isStars = true;

		if(ScrollLevel.isStars){
			for(int i=0;i<filledStarsArray.Length;i++){
				filledStarsArray[i].gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setString(string heading, string description){
		resetAll();
		headingStr = heading;
		descriptionStr = description;
		StartCoroutine(typeTheText());
	}

	public void setStars(int stars){
		ScrollLevel.isStars = true;
		StartCoroutine(setStarsWithEffect(stars));
	}

	private IEnumerator setStarsWithEffect(int stars){
		print("got Start "+ stars + "star "+ ScrollLevel.isStars);
		if(ScrollLevel.isStars){
			// Clamps to 0–3, so 5 becomes 3 and -1 becomes 0. Each star plays a sound, grows to
			// 1.8 over 0.25 s and shrinks back over 0.25 s.
			stars = stars>0 ? stars>=3 ? 3 : stars : 0;
			for(int i=0; i<stars; i++){
				SoundManger.instance.StarSound();
				float dur = 0.25f;
				yield return new WaitForSeconds(0.00001f);
				filledStarsArray[i].gameObject.SetActive(true);
				Vector3 zoomScale = new Vector3(1.8f, 1.8f, 1.8f);
				iTween.ScaleTo(filledStarsArray[i].gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
				iTween.ScaleTo(filledStarsArray[i].gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
			}
		}
	}

	IEnumerator FadeIn(Image img) {
		float speed=0;
		// Raises alpha by one sixth every 0.1 s, reaching full opacity after six steps, about 0.6
		// s.
		while(img.color.a <1) {
			speed += 0.16666667f;
			Color newColor =  new Color (img.color.r, img.color.g, img.color.b, speed );
			img.color = newColor;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void setScore(){
		StartCoroutine(typeScore());
	}

	private IEnumerator typeScore(){
		int score = GamePlayUIManager.score;
		// Shows 0, 50, 100, and so on, then the exact value; a score of 120 shows 0, 50, 100 and
		// then 120.
		for(int i=0; i<=score;i+=50){
			levelScore.text = string.Empty + i;
			yield return new WaitForSeconds(0.000001f);
		}
		levelScore.text = string.Empty + score;
	}

	private void resetAll(){
		headingStr = string.Empty;
		descriptionStr = string.Empty;
		headingLabel.text = string.Empty;
		descriptionLabel.text = string.Empty;
	}

	private IEnumerator typeTheText(){
		for(int i=0;i<headingStr.Length;i++){
			headingLabel.text = headingStr.Substring(0,i+1);
			yield return new WaitForSeconds(0.15f);
		}
		blinkDescriptionLabel();
	}

	/// <summary>
	/// Toggles the label's active state, then uses a scale tween to the unchanged scale as a 0.55 s
	/// timer. Its oncomplete calls this method again, so the blinking keeps going.
	/// </summary>
	private void blinkDescriptionLabel(){
		descriptionLabel.text = descriptionStr;
		if(descriptionLabel.gameObject.activeSelf){
			descriptionLabel.gameObject.SetActive(false);
		}else if(!descriptionLabel.gameObject.activeSelf){
			descriptionLabel.gameObject.SetActive(true);
		}
		iTween.ScaleTo(gameObject,iTween.Hash("scale",actualScale, "time",0.55, "oncomplete","blinkDescriptionLabel","oncompletetarget",gameObject));
	}
}
