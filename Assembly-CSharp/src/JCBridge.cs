using UnityEngine;
using System;

/// <summary>
/// Bridge between the game and the store and ad plug-ins. It lives on a persistent object named
/// "JCBridge". Purchase requests wait in inAppRequest for LocalPaymentManager, whose answer comes
/// back in inAppResponse: 1 removes the ads, n >= 2 unlocks bike n, -1 means nothing was bought.
/// </summary>
public class JCBridge : MonoBehaviour {

	public enum RewardVideoStatus {
		None,
		Rewarded,
		Falied
	}

	public static int inAppRequest;
	public static int inAppResponse;
	public static int isAdsRemovedVal;
	public static RewardVideoStatus rewardVideoStatus;
	public static event Action OnRemoveAds;

	void Awake ()
	{
		isAdsRemovedVal = PlayerPrefs.GetInt ("isAdsRemovedVal");
		GoogleMobileAd.OnRewardedVideoAdRewarded += OnRewardedVideo;
	}

	void Update ()
	{
		if (inAppResponse == 1) {
			isAdsRemovedVal = 1;
			PlayerPrefs.SetInt ("isAdsRemovedVal", 1);
			if (OnRemoveAds != null) {
				OnRemoveAds ();
			}
		} else if (inAppResponse >= 2) {
			PlayerPrefs.SetInt ("BikeStatus_" + inAppResponse, 1);
			if (BikeSelection.instance != null) {
				BikeSelection.instance.showSelectButton (true);
			}
		} else if (inAppResponse == -1) {
			print ("Nothing bought");
		}
		inAppResponse = 0;
	}

	public static void BuyInAppNumber (int n)
	{
		inAppRequest = n;
	}

	public static void LaunchAdInterstitial ()
	{
		if (isAdsRemovedVal == 0) {
			GoogleMobileAd.ShowInterstitialAd ();
		}
	}

	public static void LaunchRewardVideoAd ()
	{
		GoogleMobileAd.ShowRewardedVideoAd ();
	}

	static void OnRewardedVideo ()
	{
		rewardVideoStatus = RewardVideoStatus.Rewarded;
	}

	void OnDestroy ()
	{
		GoogleMobileAd.OnRewardedVideoAdRewarded -= OnRewardedVideo;
	}
}
