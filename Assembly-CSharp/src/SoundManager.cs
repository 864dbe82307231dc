/*
 * Keeps one sound object across scene loads: a later copy destroys itself in Awake. Each frame,
 * the surviving copy enables or disables the main camera's AudioListener to match
 * SoundSetting.isSoundOn.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	static bool isCreatedd;

	void Awake () {
		if (isCreatedd) {
			
			Destroy(gameObject);
		}
		else {
			DontDestroyOnLoad (gameObject);
			isCreatedd = true;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		AudioListener listener = Camera.main.GetComponent<AudioListener> ();
		if (listener != null) {
		
			if(listener.enabled != SoundSetting.isSoundOn) {
				listener.enabled = SoundSetting.isSoundOn;
			}
		}

	}
}
