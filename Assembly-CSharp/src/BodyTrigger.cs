using UnityEngine;

/// <summary>
/// Sits on the bike's "body trigger" collider and plays the crash sound when it hits the world.
/// </summary>
public class BodyTrigger : MonoBehaviour {

	public static BodyTrigger Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void PlaySound ()
	{
		SoundManger.instance.GameOverSound ();
	}
}
