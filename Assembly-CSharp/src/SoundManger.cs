/*
 * Scene singleton holding the game's audio sources. Every method changes its sources only when
 * SoundSetting.isSoundOn is true, so with sound off no source is played, paused or stopped. Start
 * adds an AudioListener to the main camera if it lacks one.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour {

	public static SoundManger instance;
	public AudioSource engineSound;

	public AudioSource crackSound;
	public AudioSource crowdSound;
	public AudioSource hitSound;

	public AudioSource coinSound;
	public AudioSource starsSound;

	public AudioSource checkPointSound;


	public AudioSource tireLandSound;



	public AudioClip buttonSound;
	public AudioClip starSound;

	void Awake ()
	{
		// Set in Awake so other scripts can use instance from their Start or trigger handlers.
		instance = this;
	}

	void Start ()
	{
	
		if (Camera.main.gameObject.GetComponent<AudioListener> () == null) {
			Camera.main.gameObject.AddComponent<AudioListener> ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}



	public void EngineSound ()
	{
		if (SoundSetting.isSoundOn) {
			engineSound.Play ();
		}
	}


	/// <summary>
	/// Crash, crowd and hit sounds start together and the engine stops.
	/// </summary>
	public void GameOverSound ()
	{
		if (SoundSetting.isSoundOn) {
			crackSound.Play ();
			crowdSound.Play ();
			hitSound.Play ();
			engineSound.Stop ();

		}
	}

	public void CoinSound ()
	{
		if (SoundSetting.isSoundOn) {
			coinSound.Play ();
		}
	}

	/// <summary>
	/// Also stops the engine, like GameOverSound.
	/// </summary>
	public void StarSound ()
	{
		if (SoundSetting.isSoundOn) {
			starsSound.Play ();
			engineSound.Stop ();
		}

	}

	public void PlayCheckPointSound ()
	{
		if (SoundSetting.isSoundOn) {
			checkPointSound.Play ();
		}
	}

	public void PlayTireLandSound ()
	{
		if (SoundSetting.isSoundOn) {
			tireLandSound.Play ();
		}
	}




	public void playButtonSound ()
	{
		if (SoundSetting.isSoundOn) {
			// PlayOneShot on this object's own AudioSource lets overlapping clicks play without
			// cutting each other off.
			GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		}
	}

	public void PauseEngineSound ()
	{
		if (SoundSetting.isSoundOn) {
			engineSound.Pause ();
		}
	}


}
