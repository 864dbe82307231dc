/*
 * Hides this object when JCBridge.isAdsRemovedVal is nonzero, checked on Start and on every
 * enable, and also when JCBridge.OnRemoveAds fires while the object exists.
 */
using UnityEngine;

public class DeActiveRemoveAdsButton : MonoBehaviour {

	static bool isSubscribe;

	void Start()
	{

		if (JCBridge.isAdsRemovedVal != 0) 
		{
			DeActiveSelf ();
		}

		Debug.Log ("SubscribeToOnRemoveAds .....DeActiveSelf");

		JCBridge.OnRemoveAds += DeActiveSelf;

	}
	void OnEnable()
	{		
		if (JCBridge.isAdsRemovedVal != 0) 
		{
			DeActiveSelf ();
		}

	}
	void Update () 
	{

	}

	void DeActiveSelf()
	{
		Debug.Log ("DeActiveSelf .....DeActiveSelf");
		transform.gameObject.SetActive (false);
	}
	void OnDestroy()
	{
		Debug.Log ("UnSubscribeToOnRemoveAds .....DeActiveSelf");

		// Unsubscribing keeps the static event from calling into a destroyed object.
		JCBridge.OnRemoveAds -= DeActiveSelf;
		
	}
}
