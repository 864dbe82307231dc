// Purchases, ads, share/rate/more apps, leaderboard and analytics.
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Finishes every purchase at once as successful with the matching product from the settings,
	/// logging "Paid" and the ID so that Count can tally payments.
	/// </summary>
	class PayingClient : UM_InAppClient
	{
		public override void Purchase(string productId)
		{
			Debug.Log("Paid " + productId);
			Finish(new UM_PurchaseResult { isSuccess = true, product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == productId) });
		}
	}

	/// <summary>
	/// Regex.Escape makes the text match literally, so this counts its occurrences in the log.
	/// </summary>
	static int Count(string text) { return Regex.Matches(Game.Log, Regex.Escape(text)).Count; }

	static void Level(string scene) { Application.LoadLevel(scene); Engine.Frames(2); }

	/// <summary>
	/// Without a paying client the store gets the request but nothing is bought; the two flags and
	/// two counters sum to 0 and the button stays.
	/// </summary>
	[Fact]
	public void RemoveAdsReachesTheStoreUnpaidAndRestoreLogs()
	{
		Game.Start();
		Game.Run("click RemoveAds", "click Restore");
		Assert.Contains("Billing: purchase remove_ads requested", Game.Log);
		Assert.Contains("Nothing bought", Game.Log);
		Assert.Contains("Restore Request...", Game.Log);
		Assert.Equal(0, JCBridge.isAdsRemovedVal + PlayerPrefs.GetInt("isAdsRemovedVal") + JCBridge.inAppRequest + JCBridge.inAppResponse);
		Assert.NotNull(Game.Named("RemoveAds"));
		Game.NoErrors();
	}

	/// <summary>
	/// Three onRemoveAds calls give one payment and two "Already ads Removed" logs, and the button
	/// stays hidden on the next menu load; two bike selects likewise pay only once.
	/// </summary>
	[Fact]
	public void PaidPurchasesRemoveAdsOrUnlockTheBikeAndRefuseMore()
	{
		Game.Fresh();
		UM_InAppPurchaseManager.Client = new PayingClient();
		Example.Host.Start();
		Engine.Seconds(1f);
		ButtonHandler handler = Game.Find<ButtonHandler>();
		handler.onRemoveAds();
		handler.onRemoveAds();
		Game.Run("frames 2");
		Assert.Null(Game.Named("RemoveAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("isAdsRemovedVal"));
		handler.onRemoveAds();
		Game.Run("frames 1");
		Assert.Equal(1, Count("Paid remove_ads"));
		Assert.Equal(2, Count("Already ads Removed"));
		Level("FirstScene");
		Assert.Null(Game.Named("RemoveAds"));
		Level("BikeSelection");
		Game.Run("click NextBike", "wait 1");
		BikeSelection.instance.onSelectedBike();
		BikeSelection.instance.onSelectedBike();
		Game.Run("frames 2");
		Assert.Equal(1, Count("Paid bike_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_2"));
		Assert.NotNull(Game.Named("Select"));
		Game.NoErrors();
	}

	/// <summary>
	/// Pausing shows an interstitial and the loss another; Continue builds a new BikeController and
	/// leaves the reward video status at None.
	/// </summary>
	[Fact]
	public void AdsShowOnPauseAndLossAndAVideoContinues()
	{
		Game.Start();
		Level("level2");
		Game.Run("click Pause");
		Assert.Equal(1, Count("Ad: interstitial shown"));
		Game.Run("click Resume", "touch Ground", "touch World", "wait 2");
		Assert.Equal(2, Count("Ad: interstitial shown"));
		BikeController crashed = BikeController.instance;
		Game.Run("click Continue", "wait 1");
		Assert.NotSame(crashed, BikeController.instance);
		Assert.NotNull(Game.Named("Gameplay"));
		Assert.Equal(JCBridge.RewardVideoStatus.None, JCBridge.rewardVideoStatus);
		Game.NoErrors();
	}

	[Fact]
	public void OnlyARewardedVideoSkipsTheLevelAndTheStatusIsReset()
	{
		Game.Start();
		Level("level2");
		Game.Run("touch Ground", "touch World", "wait 2");
		// Reflection reads the private static close delegate so the test can close a video itself;
		// closing with None or Falied resets the status without skipping, so level3 stays -1 until
		// a ready video skips to AreaScene and opens it as 0.
		System.Action closed = (System.Action)typeof(GoogleMobileAd).GetField("OnRewardedVideoAdClosed", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		GoogleMobileAd.IsRewardedVideoReady = false;
		Game.Run("click SkipLevel");
		foreach (JCBridge.RewardVideoStatus status in new[] { JCBridge.RewardVideoStatus.None, JCBridge.RewardVideoStatus.Falied })
		{
			JCBridge.rewardVideoStatus = status;
			closed();
			Assert.Equal(JCBridge.RewardVideoStatus.None, JCBridge.rewardVideoStatus);
		}
		Game.Run("frames 1");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(-1, PlayerPrefs.GetInt("level3"));
		GoogleMobileAd.IsRewardedVideoReady = true;
		Game.Run("click SkipLevel", "frames 1");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("level3"));
		Game.NoErrors();
	}

	[Fact]
	public void NoInterstitialOnceAdsAreRemoved()
	{
		Game.Fresh();
		// With ads removed before start, the button is absent and pausing shows no interstitial.
		PlayerPrefs.SetInt("isAdsRemovedVal", 1);
		Example.Host.Start();
		Engine.Seconds(1f);
		Assert.Null(Game.Named("RemoveAds"));
		Level("level2");
		Game.Run("click Pause");
		Assert.NotNull(Game.Named("PauseMenu"));
		Assert.Equal(0, Count("Ad: interstitial shown"));
		Game.NoErrors();
	}

	[Fact]
	public void ShareRateAndMoreAppsClicks()
	{
		Game.Start();
		// Share, Rate Us and More Apps go out through the logged share and OpenURL calls.
		Game.Run("click Share", "click RateUs", "click MoreApps");
		Assert.Contains("Share: Title | I am Playing Example Game  Let us have fun. Download Link - https://example.com/rate", Game.Log);
		Assert.Contains("OpenURL: https://example.com/rate", Game.Log);
		Assert.Contains("OpenURL: https://example.com/more-apps", Game.Log);
		Game.NoErrors();
	}

	[Fact]
	public void NoSignInOffMobileAndLevelProgressionSent()
	{
		// On the editor platform no sign-in is attempted; level start and completion reach
		// GameAnalytics, and completing shows exactly one interstitial.
		Game.Start();
		Assert.DoesNotContain("Authentication", Game.Log);
		Level("level2");
		Assert.Contains("GameAnalytics: Start level2", Game.Log);
		Game.Run("touch Ground", "press Right", "wait 5.5", "release Right", "touch FinishLine", "wait 3");
		Assert.Contains("GameAnalytics: Complete level2", Game.Log);
		Assert.Equal(1, Count("Ad: interstitial shown"));
		Game.NoErrors();
	}

	[Fact]
	public void OnMobileSignInRefusedAndBestScoreNotAuthenticated()
	{
		Game.Fresh();
		// On Android sign-in fails, yet a game over with score 5 still stores BestFlipScore 5 and
		// logs that the user is not authenticated.
		Application.platform = RuntimePlatform.Android;
		Example.Host.Start();
		Engine.Seconds(1f);
		Assert.Contains("Authentication failed", Game.Log);
		Level("Endless");
		Game.Run("click HelpOk", "touch Ground");
		GamePlayUIManager.score = 5;
		Game.Run("touch World", "wait 2", "click GameOver", "wait 1");
		Assert.Equal(5, PlayerPrefs.GetInt("BestFlipScore"));
		Assert.Contains("Failed: User not authenticated!", Game.Log);
		Game.NoErrors();
	}
}
