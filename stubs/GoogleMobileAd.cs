// Stand-in for the GoogleMobileAd ads plug-in. There is no ad network here: an ad "shows" by
// logging; a rewarded video reports its reward, then its close. Readiness is true unless set false.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsRewardedVideoReady { get; set; } = true;
	public static bool IsInterstitialReady { get; set; } = true;

	public static event Action OnRewardedVideoAdClosed;
	public static event Action OnRewardedVideoAdRewarded;

	public static void ShowInterstitialAd()
	{
		if (IsInterstitialReady) Debug.Log("Ad: interstitial shown");
	}

	public static void ShowRewardedVideoAd()
	{
		if (!IsRewardedVideoReady) return;
		Debug.Log("Ad: rewarded video shown");
		if (OnRewardedVideoAdRewarded != null) OnRewardedVideoAdRewarded();
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}
}
