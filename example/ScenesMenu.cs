// The example's menu scenes: FirstScene, AreaScene, BikeSelection, HelpScene.
using System;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Built once and then reused. The first AreaScene call turns its label into a prefab. A
		/// prefab takes no part in the scene, and a Single load skips it when it clears the scene's
		/// roots, so later AreaScene calls give ScrollLevel the same template.
		/// </summary>
		static Transform levelNumber;

		/// <summary>
		/// Every scene builder below calls this first and places its UI under the canvas it
		/// returns.
		/// </summary>
		static RectTransform MenuCanvas()
		{
			B.MainCamera();
			return B.Canvas();
		}

		/// <summary>An image (hidden and shown by the scripts) holding the button of the same name.</summary>
		static Image ImageButton(string name, Transform parent, Action click, float x = 0f, float y = 0f)
		{
			// The image is 160 by 100 and gets the suffix Image, so the button inside it keeps the
			// plain name: "Help" gives HelpImage holding Help. The caller gets the image, not the
			// button.
			Image image = B.Image(name + "Image", parent, x, y, 160f, 100f);
			B.Button(name, image.transform, click);
			return image;
		}

		/// <summary>
		/// Each scene makes its own ButtonHandler on a new object. Its AudioSource has playOnAwake
		/// off, so it stays silent when it wakes. The scene scripts reuse this handler's loading
		/// image rather than making their own.
		/// </summary>
		static ButtonHandler Handler(Transform canvas)
		{
			ButtonHandler handler = B.Add<ButtonHandler>(B.Obj("ButtonHandler"));
			B.Add<AudioSource>(handler.gameObject).playOnAwake = false;
			handler.buttonSound = new AudioClip("buttonSound", 0.3f);
			// Sized from Screen.width and Screen.height as they are when the scene is built, for
			// example 1024 by 768 after Engine.Reset.
			handler.loadingImage = B.Raw("Loading", canvas, 0f, 0f, Screen.width, Screen.height);
			return handler;
		}

		static void FirstScene()
		{
			RectTransform canvas = MenuCanvas();
			ButtonHandler handler = Handler(canvas);
			B.Add<SoundManager>(B.Obj("SoundManager"));
			MusicPlayingScript music = B.Add<MusicPlayingScript>(B.Obj("MusicPlayer"));
			music.bgMusic = new AudioClip("bgMusic", 60f);
			music.buttonSound = new AudioClip("buttonSound", 0.3f);
			music.cashSpentSound = new AudioClip("cashSpentSound", 1f);
			// LiveScript keeps its object, with the store bridge and leaderboard under it, across scenes.
			GameObject live = B.Obj("Live");
			B.Add<LiveScript>(live);
			GameObject bridge = B.Obj("JCBridge", live.transform);
			B.Add<JCBridge>(bridge);
			B.Add<LocalPaymentManager>(bridge);
			B.Add<LocalGCManager>(B.Obj("LocalGCManager", live.transform)).leaderBoardId = "leaderboard";
			B.Add<ExtraFeatures>(B.Obj("ExtraFeatures"));

			Effects effects = B.Add<Effects>(B.Obj("Effects", canvas));
			effects.loadingImage = handler.loadingImage.transform;
			effects.play = B.Image("Play", canvas, 0f, 120f, 600f, 100f);
			// The three play buttons sit inside the 600-wide Play image at x -200, 0 and 200. The
			// endless button is kept as a RectTransform so that EndlessLock can be placed inside
			// it.
			B.Button("PlayLevels", effects.play.transform, effects.PlayLevels, -200f);
			B.Button("PlayChallenge", effects.play.transform, effects.PlayChallenge);
			effects.endlessButton = (RectTransform)B.Button("PlayEndless", effects.play.transform, effects.PlayEndless, 200f).transform;
			B.Image("EndlessLock", effects.endlessButton, 0f, 0f, 40f, 40f);
			effects.endlessBest = B.Label("EndlessBest", canvas, "", 200f, 50f);
			effects.help = ImageButton("Help", canvas, handler.LoadHelpScene, -150f, -40f);
			effects.upgrade = ImageButton("Upgrade", canvas, handler.loadUpgradeScene, 150f, -40f);
			// The alert is a 400 by 200 rect inside a full-screen raw image. Only the inner rect
			// is kept, and its OK button calls back into Effects.
			effects.levelLockAlert = B.Rect("UnlockAlert", B.Raw("UnlockAlertBack", canvas, 0f, 0f, Screen.width, Screen.height).transform, 0f, 0f, 400f, 200f);
			B.Label("UnlockAlertText", effects.levelLockAlert);
			effects.alertOkButton = B.Button("UnlockAlertOk", effects.levelLockAlert, effects.DisableUnlockAlert, 0f, -60f).transform;

			// Declared before it is assigned because the Sound button's click lambda uses it. The
			// lambda reads sound only when clicked, and by then the SoundSetting has been added.
			// The button has to exist first because SoundSetting goes on its image.
			SoundSetting sound = null;
			sound = B.Add<SoundSetting>(ImageButton("Sound", canvas, () => sound.settingSound(), 450f, 330f).gameObject);
			// SoundSetting gets the same Play, Upgrade and Help objects as Effects, plus a panel
			// that holds the on/off label, the toggle, the slider and the back button.
			sound.play = effects.play;
			sound.upgrade = effects.upgrade;
			sound.help = effects.help;
			sound.soundsGroup = B.Image("SoundPanel", canvas, 0f, 0f, 500f, 400f).transform;
			sound.onText = B.Label("SoundOnOff", sound.soundsGroup, "", 0f, 120f);
			B.Button("SoundToggle", sound.soundsGroup, () => sound.setSound(true), 0f, 50f);
			// The slider is added to a 300 by 40 image, and its value is set to 0.5 before
			// UiSlider is added to the same object.
			Slider slider = B.Add<Slider>(B.Image("AccelSlider", sound.soundsGroup, 0f, -40f, 300f, 40f).gameObject);
			slider.value = 0.5f;
			B.Add<UiSlider>(slider.gameObject);
			B.Button("BackToPlay", sound.soundsGroup, sound.backToPlay, 0f, -140f);

			// The top row uses y 330, with RemoveAds and Restore at the left and Sound at the
			// right. The bottom row uses y -300, with Share, RateUs and MoreApps at x -200, 0 and
			// 200.
			B.Add<DeActiveRemoveAdsButton>(B.Button("RemoveAds", canvas, handler.onRemoveAds, -450f, 330f).gameObject);
			B.Button("Restore", canvas, B.Add<RestoreInApp>(B.Obj("RestoreInApp")).onRestorePurchses, -250f, 330f);
			Share_Invoke share = B.MouseButton<Share_Invoke>("Share", canvas, -200f, -300f);
			share.GameName = "Example Game";
			share.rateus_url = "https://example.com/rate";
			B.MouseButton<RateUs_Invoke>("RateUs", canvas, 0f, -300f).rateus_url = "https://example.com/rate";
			B.MouseButton<MoreApps_Invoke>("MoreApps", canvas, 200f, -300f).moreApps_url = "https://example.com/more-apps";
		}

		static void AreaScene()
		{
			RectTransform canvas = MenuCanvas();
			ButtonHandler handler = Handler(canvas);
			// 3072 wide because the 30 levels fill three 1024-wide pages of ten.
			RectTransform levels = B.Rect("Levels", canvas, 0f, 0f, 3072f, 550f);
			ScrollLevel scroll = B.Add<ScrollLevel>(levels.gameObject);
			scroll.stars = true;
			scroll.loadingImage = handler.loadingImage;
			scroll.levelImgTexture = new[] { B.Blank<Sprite>("Locked"), B.Blank<Sprite>("Stars0"), B.Blank<Sprite>("Stars1"), B.Blank<Sprite>("Stars2"), B.Blank<Sprite>("Stars3") };
			scroll.levelsImage = new Image[30];
			// Ten buttons per page, in two rows of five. For i = 12: n is 13 and the page is
			// GetChild(1), which is Page2, made at i = 10 with x 1024. Then x is 170 * 2 - 340 =
			// 0, and y is 120 because 12 % 10 = 2 is below 5. For i = 17, x is 0 and y is -120.
			// Each page is made at the first index of its ten, and Levels has no other children,
			// so GetChild(i / 10) finds the right page.
			for (int i = 0; i < 30; i++)
			{
				// Copied on each pass so that each click lambda keeps its own level number.
				// Capturing i instead would give every button the value i has after the loop.
				int n = i + 1;
				if (i % 10 == 0) B.Rect("Page" + (i / 10 + 1), levels, 1024f * (i / 10), 0f, 1024f, 550f);
				scroll.levelsImage[i] = ImageButton("Level" + n, levels.GetChild(i / 10), () => scroll.setLevel(n), 170f * (i % 5) - 340f, i % 10 < 5 ? 120f : -120f);
			}
			// The label is made with no parent and then made a prefab, so it stays out of the
			// scene and outlives the Single loads that remove other roots.
			if (!levelNumber) levelNumber = Engine.Prefab(B.Label("LevelNumber", null).gameObject).transform;
			scroll.textLeveNum = levelNumber;
			scroll.rightButton = ImageButton("Right", canvas, scroll.rightButtonPressed, 460f);
			scroll.leftButton = ImageButton("Left", canvas, scroll.leftButtonPressed, -460f);
			scroll.alertLevelLocked = B.Raw("LockedAlert", canvas, 0f, 0f, 500f, 300f);
			B.Button("CancelLockedAlert", scroll.alertLevelLocked.transform, scroll.canceLevelLockedAlert, 0f, -80f);
			scroll.alert = B.Rect("HelpAlert", canvas, 0f, 0f, 500f, 300f);
			B.Label("HelpAlertText", scroll.alert);
			B.Button("DisableHelpAlert", scroll.alert, scroll.DisableHelpAlert, 0f, -80f);
			B.Button("Back", canvas, handler.LoadFirstScene, -450f, 330f);
		}

		static void BikeSelection()
		{
			RectTransform canvas = MenuCanvas();
			ButtonHandler handler = Handler(canvas);
			// global:: is needed because the method BikeSelection in this class hides the type of
			// the same name.
			global::BikeSelection bikes = B.Add<global::BikeSelection>(B.Obj("BikeSelection"));
			// One empty child per bike, Bike1 to BikeN where N is BIKES, all under the
			// BikeSelection object.
			bikes.bikeModels = new Transform[BIKES];
			for (int i = 0; i < BIKES; i++) bikes.bikeModels[i] = B.Obj("Bike" + (i + 1), bikes.transform).transform;
			bikes.loading = handler.loadingImage;
			bikes.nextLevelLoading = B.Raw("NextLevelLoading", canvas, 0f, 0f, Screen.width, Screen.height).transform;
			// Select and Buy both call onSelectedBike; they differ only in name and x value.
			bikes.selectBike = B.Button("Select", canvas, bikes.onSelectedBike, 0f, -250f).transform;
			bikes.buyBike = B.Button("Buy", canvas, bikes.onSelectedBike, -100f, -250f).transform;
			bikes.watchAdButton = B.Button("Watch", canvas, bikes.OnWatchRewardAd, 100f, -250f).transform;
			bikes.remainingRewardsText = B.Label("RewardsToUnlock", bikes.watchAdButton);
			bikes.rightButton = B.Button("NextBike", canvas, bikes.rightButtonClicked, 450f).GetComponent<RawImage>();
			bikes.leftButton = B.Button("PrevBike", canvas, bikes.leftButtonClicked, -450f).GetComponent<RawImage>();
			bikes.rewardAlert = B.Rect("RewardAlert", B.Raw("RewardAlertBack", canvas, 0f, 0f, Screen.width, Screen.height).transform, 0f, 0f, 400f, 200f);
			B.Button("RewardAlertOk", bikes.rewardAlert, bikes.DisableUnlockAlert, 0f, -60f);
			B.Button("Back", canvas, bikes.onBack, -450f, 330f);
		}

		static void HelpScene()
		{
			RectTransform canvas = MenuCanvas();
			// The help scene has only a Back button. A ButtonHandler is still built for it, which
			// brings its loading image and button sound.
			B.Button("Back", canvas, Handler(canvas).LoadFirstScene, -450f, 330f);
		}
	}
}
