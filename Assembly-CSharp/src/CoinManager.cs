/*
 * Handles trigger contacts on the player's collider. Coins are counted, sounded, flown toward the
 * bottom of the screen and destroyed. "World" contacts flag a crash, and two tags forward to the
 * parent SetHandler.
 */
using UnityEngine;
using System.Collections;

public class CoinManager : MonoBehaviour {

     public int CoinScore;

     Vector3 targetPosition;

	/// <summary>
	/// Starts at 50 and is only incremented here; the UI count is GamePlayUIManager.coinsCollected.
	/// </summary>
	int coinCounter = 50;

	void Start ()
	{

		// Screen point at x 0, one screen height below the bottom edge, 3 units from the camera.
		targetPosition.y = -Screen.height;
		targetPosition.z = 3f;
	}


	void OnTriggerEnter (Collider Other)
	{
		if (Other.GetComponent<Collider>().tag == "Coin") {
			// Retagging stops a repeated overlap from counting the same coin again before it is
			// destroyed.
			Other.GetComponent<Collider>().tag = "ignore";
			coinCounter++;
			StartCoroutine (CoinAnimation (2f, Other.transform));

			Other.GetComponent<CapsuleCollider>().enabled = false;

			SoundManger.instance.CoinSound ();
			GamePlayUIManager.coinsCollected ++;

		}

		if (Other.GetComponent<Collider>().tag == "World") {
			BikeController.crash = true;
			print ("Other " + Other.name);
			BodyTrigger.Instance.PlaySound ();

		}

		if (Other.tag == "ChangeToLast") {
			print ("Swip");
			Other.GetComponentInParent<SetHandler> ().ChangeToLast ();
		}

		if (Other.tag == "ChangeSky") {
			print ("ChangeSky");
			Other.GetComponentInParent<SetHandler> ().ChangeSky ();
		}

	}




	/// <summary>
	/// Each frame the lerp fraction grows by deltaTime times rate, so with rate 2 it passes 1 after
	/// about half a second and the coin is destroyed. The null checks cover a coin destroyed
	/// elsewhere meanwhile.
	/// </summary>
	IEnumerator CoinAnimation (float rate, Transform coin)
	{
		float speed = 0f;

		while (speed < 1.0f) {
			speed += Time.deltaTime * rate;
            if (coin != null)
            {
                coin.transform.position = Vector3.Lerp(coin.transform.position, Camera.main.ScreenToWorldPoint(targetPosition), speed);
                coin.transform.localScale = Vector3.Lerp(coin.transform.localScale, new Vector3(0.1f, 0.1f, 0.1f), speed);
            }
			yield return 0;
		}

        if (coin != null)
        {
            Destroy(coin.gameObject);
        }

	}

}
