/*
 * Plays menu music and interface sounds through one persistent object shared via static fields.
 * Other code sets targetMusicFlag, and Update reacts once per change: it plays the background
 * source for "menu" and stops it for "game" or "airShip".
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayingScript : MonoBehaviour {
	public AudioClip bgMusic;
	public AudioClip buttonSound;
	public AudioClip cashSpentSound;
   	public static AudioSource backgroungMusic;
	public static string currentMusicFlag;
	public static string targetMusicFlag;
	public static int isMusicOn;
	public static bool isCreated = false;
	public static MusicPlayingScript instance;
	
		public virtual void Awake (){
			targetMusicFlag = "menu";
			// Only the first object becomes instance, and later copies are destroyed, but their
			// Awake still resets targetMusicFlag to menu.
			if(!isCreated) instance = this;
			
			DontDestroyOnLoad(transform.gameObject);
			
			if(isCreated)
				Destroy(transform.gameObject);
			isCreated = true;		
		}
				
		    public virtual void Start () {
			
			isMusicOn = 1;
			backgroungMusic = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			backgroungMusic.loop = true;
			backgroungMusic.playOnAwake = true;
			backgroungMusic.clip = bgMusic;
			backgroungMusic.volume = 0.65f;
			backgroungMusic.pitch = 1.0f;
			backgroungMusic.rolloffMode = AudioRolloffMode.Linear;
			
		}
		

		
		
	    public virtual void Update (){
		// Comparing against currentMusicFlag makes each change act once. While isMusicOn is not 1,
		// currentMusicFlag is left alone, so a pending change applies once music is back on.
		if ((isMusicOn == 1)&& (currentMusicFlag != targetMusicFlag)){
			if(targetMusicFlag == "menu")
				backgroungMusic.Play();
			if(targetMusicFlag == "game")
				backgroungMusic.Stop();
			
			if(targetMusicFlag == "airShip")
				backgroungMusic.Stop();
			
			currentMusicFlag = targetMusicFlag;
		
		}
	}
	
	public virtual void playButtonSound(){
		backgroungMusic.PlayOneShot(buttonSound);
		
	}
	public virtual void playCashSound(){
		backgroungMusic.PlayOneShot(cashSpentSound);
		
	}public virtual void Main(){}
}
