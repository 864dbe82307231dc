// Main menu, sound, level select, bike select, loading screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GT = GameManager.GameType;

public class MenuTests
{
	/// <summary>
	/// Game.Named gives null for an absent object, so this throws for one.
	/// </summary>
	static string Text(string name) { return Game.Named(name).GetComponent<Text>().text; }

	/// <summary>
	/// Two frames after loading let the new scene start before the test asserts.
	/// </summary>
	static void Load(string scene) { Application.LoadLevel(scene); Engine.Frames(2); }

	/// <summary>
	/// Each level-select page is 1024 wide, so page n, counted from 0, sits at x −1024 × n.
	/// </summary>
	static float PageX() { return Game.Named("Levels").transform.localPosition.x; }

	/// <summary>
	/// With nothing saved, level1 and MP_Level_1 are seeded open as 0 and the rest locked as -1;
	/// level2 set to 3 is still 3 after going back, so seeding does not overwrite.
	/// </summary>
	[Fact]
	public void MainMenuSeedsOnceShowsBestAndPlaysModes()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("BestFlipScore", 7);
		Example.Host.Start();
		Engine.Seconds(1f);
		Assert.Equal("Best : 7", Text("EndlessBest"));
		Assert.Equal(new[] { 0, 0, -1, -1, -1 }, new[] { PlayerPrefs.GetInt("level1"), PlayerPrefs.GetInt("MP_Level_1"), PlayerPrefs.GetInt("level2"), PlayerPrefs.GetInt("level30"), PlayerPrefs.GetInt("MP_Level_20") });
		PlayerPrefs.SetInt("level2", 3);
		// PlayLevels and PlayChallenge both open AreaScene and differ only in
		// GameManager.gameType.
		Game.Run("click PlayLevels", "frames 1");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.Equal(GT.racing, GameManager.gameType);
		Game.Run("click Back", "wait 1", "click PlayChallenge");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.Equal(GT.Challenge, GameManager.gameType);
		Assert.Equal(3, PlayerPrefs.GetInt("level2"));
		Game.NoErrors();
	}

	/// <summary>
	/// Endless needs eleven open levels: only level1 open asks for 10 more, levels 1 to 10 open ask
	/// for 1 more with the singular "Level". This alert has no OK button and shrinks to zero scale
	/// between 2.9 and 3.9 s.
	/// </summary>
	[Fact]
	public void PlayEndlessNeedsEnoughOpenLevels()
	{
		Game.Start();
		Game.Run("click PlayEndless");
		Assert.Equal("Complete 10 more \nLevels To Unlock.", Text("UnlockAlertText"));
		Assert.Null(Game.Named("UnlockAlertOk"));
		Game.Run("wait 2.9");
		Assert.Equal(Vector3.one, Game.Named("UnlockAlert").transform.localScale);
		Game.Run("wait 1");
		Assert.Equal(Vector3.zero, Game.Named("UnlockAlert").transform.localScale);
		for (int i = 2; i <= 10; i++) PlayerPrefs.SetInt("level" + i, 0);
		Load("FirstScene");
		Game.Run("click PlayEndless");
		Assert.Equal("Complete 1 more \nLevel To Unlock.", Text("UnlockAlertText"));
		PlayerPrefs.SetInt("level11", 0);
		// Once unlocked, a congratulations alert shows on loading the menu and blocks PlayEndless
		// and PlayLevels until UnlockAlertOk; later loads do not show it.
		Load("FirstScene");
		Assert.Equal("Congrats !\n Endless Mode Unlocked. ", Text("UnlockAlertText"));
		Game.Run("click PlayEndless", "click PlayLevels");
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Game.Run("click UnlockAlertOk", "wait 1");
		Assert.Equal(Vector3.zero, Game.Named("UnlockAlert").transform.localScale);
		Game.Run("click PlayEndless");
		Assert.Equal("Endless", Application.loadedLevelName);
		Assert.Equal(GT.endless, GameManager.gameType);
		Load("FirstScene");
		Assert.Null(Game.Named("UnlockAlert"));
		Game.NoErrors();
	}

	/// <summary>
	/// Sound off stores "OFF", disables the camera's AudioListener, stops button clicks from
	/// playing and keeps the level's engine silent; the open panel replaces Play, Help and Upgrade.
	/// </summary>
	[Fact]
	public void SoundPanelTogglesAndMutes()
	{
		Game.Start();
		Assert.True(MusicPlayingScript.backgroungMusic.isPlaying);
		Game.Run("click Sound");
		Assert.Equal(new[] { false, false, false, true }, new[] { "Play", "Help", "Upgrade", "SoundPanel" }.Select(n => Game.Named(n) != null));
		Game.Run("click SoundToggle");
		Assert.Equal("OFF", Text("SoundOnOff"));
		Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Game.Run("click BackToPlay");
		Assert.Equal(new[] { true, true, true, false }, new[] { "Play", "Help", "Upgrade", "SoundPanel" }.Select(n => Game.Named(n) != null));
		Game.Run("click PlayLevels", "frames 1", "click Right");
		Assert.Equal(0, Game.Find<ButtonHandler>().GetComponent<AudioSource>().playCount);
		Load("level2");
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.False(SoundManger.instance.engineSound.isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void StoredOffReadsOffAnythingElseOn()
	{
		Game.Start();
		Assert.Equal("ON", PlayerPrefs.GetString("SOUND"));
		foreach (string stored in new[] { "OFF", "off" })
		{
			PlayerPrefs.SetString("SOUND", stored);
			Load("FirstScene");
			Assert.Equal(stored == "OFF" ? "OFF" : "ON", Game.Find<SoundSetting>().onText.text);
			Assert.Equal(stored != "OFF", SoundSetting.isSoundOn);
		}
		Game.NoErrors();
	}

	static string Sprite(int level) { return Game.Find<ScrollLevel>().levelsImage[level - 1].sprite.name; }

	/// <summary>
	/// level1 at 5 shows Stars3, level2 at 1 Stars1, level3 at the seeded -1 Locked, and a locked
	/// image has no number text; clicking an open level opens BikeSelection with it selected.
	/// </summary>
	[Fact]
	public void LevelSelectShowsLocksStarsAndOpensLevel()
	{
		Game.Start();
		PlayerPrefs.SetInt("level1", 5);
		PlayerPrefs.SetInt("level2", 1);
		Game.Run("click PlayLevels", "frames 1");
		Assert.Equal(new[] { "Stars3", "Stars1", "Locked" }, new[] { Sprite(1), Sprite(2), Sprite(3) });
		Assert.Equal("2", Game.Named("Level2Image").GetComponentInChildren<Text>().text);
		Assert.Null(Game.Named("Level3Image").GetComponentInChildren<Text>());
		Game.Run("click Right", "wait 1");
		Assert.Equal(-1024f, PageX());
		Game.Run("click Level2", "frames 1");
		Assert.Equal("BikeSelection", Application.loadedLevelName);
		Assert.Equal(2, ScrollLevel.selectedLevel);
		Assert.True(ScrollLevel.isComingFromAreaScene);
		Game.NoErrors();
	}

	/// <summary>
	/// While the locked-level alert is up, Right does not scroll; once it is cancelled, Right moves
	/// one page to −1024.
	/// </summary>
	[Fact]
	public void LockedLevelAlertStopsScrollingUntilCancelled()
	{
		Game.Start();
		Game.Run("click PlayLevels", "frames 1", "click Level3", "frames 1", "click Right", "wait 1");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.NotNull(Game.Named("LockedAlert"));
		Assert.Equal(0f, PageX());
		Game.Run("click CancelLockedAlert", "click Right", "wait 1");
		Assert.Null(Game.Named("LockedAlert"));
		Assert.Equal(-1024f, PageX());
		Game.NoErrors();
	}

	/// <summary>
	/// Levels has three pages, so on page 2 Right remains and a drag past −1100 snaps on to −2048;
	/// Challenge has two, so the same drag snaps back to −1024. Left then moves one page back.
	/// </summary>
	[Theory]
	[InlineData("PlayLevels", true, -2048f)]
	[InlineData("PlayChallenge", false, -1024f)]
	public void PagesMoveAndSnapPerMode(string mode, bool thirdPage, float snapped)
	{
		Game.Start();
		Game.Run("click " + mode, "frames 1", "click Right", "wait 1");
		Assert.Equal(-1024f, PageX());
		Assert.Equal(thirdPage, Game.Named("Right") != null);
		Vector2 middle = new Vector2(512f, 384f);
		// A touch in the middle moved 15 px left each frame for 60 frames drags the page; clearing
		// touches releases it so it snaps.
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = middle });
		Engine.Frame();
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = middle, deltaPosition = new Vector2(-15f, 0f) });
		Engine.Frames(60);
		Assert.True(PageX() < -1100f);
		Input.SetTouches();
		Game.Run("wait 1");
		Assert.Equal(snapped, PageX());
		Game.Run("click Left", "wait 1");
		Assert.Equal(snapped + 1024f, PageX());
		Game.NoErrors();
	}

	/// <summary>
	/// Whether the Select, Buy and Watch buttons exist, in that order.
	/// </summary>
	static bool[] SelectBuyWatch() { return new[] { "Select", "Buy", "Watch" }.Select(n => Game.Named(n) != null).ToArray(); }

	/// <summary>
	/// The second bike starts locked; Buy only logs a billing request and leaves BikeStatus_2 at 0,
	/// while three rewarded videos unlock it, two leaving "1". Selecting then loads level1 with
	/// selectedItem 1.
	/// </summary>
	[Fact]
	public void BikeSelectBrowsesBuysWatchesAndSelects()
	{
		Game.Start();
		Game.Run("click PlayLevels", "frames 1", "click Level1", "frames 1");
		Assert.Equal(new[] { true, false, false }, SelectBuyWatch());
		Game.Run("click NextBike", "wait 1");
		Assert.Equal(new[] { false, true, true }, SelectBuyWatch());
		Game.Run("click Buy", "frames 1");
		Assert.Contains("Billing: purchase bike_2 requested", Game.Log);
		Assert.Equal(0, PlayerPrefs.GetInt("BikeStatus_2"));
		Assert.Equal(new[] { false, true, true }, SelectBuyWatch());
		Game.Run("click Watch", "click Watch");
		Assert.Equal("1", Text("RewardsToUnlock"));
		Game.Run("click Watch");
		Assert.Equal(new[] { true, false, false }, SelectBuyWatch());
		Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_2"));
		Game.Run("click Select", "frames 1");
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(1, BikeSelection.selectedItem);
		Game.NoErrors();
	}

	/// <summary>
	/// Select loads Endless for the endless type whatever the level, and MP_Level_n for Challenge
	/// with selected level n.
	/// </summary>
	[Theory]
	[InlineData(GT.endless, "Endless")]
	[InlineData(GT.Challenge, "MP_Level_3")]
	public void SelectLoadsTheGameTypesScene(GT type, string scene)
	{
		Game.Start();
		GameManager.gameType = type;
		ScrollLevel.selectedLevel = 3;
		Load("BikeSelection");
		Game.Run("click Select", "frames 1");
		Assert.Equal(scene, Application.loadedLevelName);
		Game.NoErrors();
	}

	/// <summary>
	/// The reward count survives leaving: one watch, back to the menu, and with no video ready the
	/// count stays "2" and RewardAlert shows, shrinking after OK. Two more watches unlock bike 2,
	/// and the next bike needs 3.
	/// </summary>
	[Fact]
	public void RewardsCountAcrossVisitsUntilTheBikeUnlocks()
	{
		Game.Start();
		Load("BikeSelection");
		Game.Run("click NextBike", "wait 1", "click Watch", "click Back", "frames 1");
		Assert.Equal("FirstScene", Application.loadedLevelName);
		GoogleMobileAd.IsRewardedVideoReady = false;
		Load("BikeSelection");
		Game.Run("click Watch");
		Assert.Equal("2", Text("RewardsToUnlock"));
		Assert.NotNull(Game.Named("RewardAlert"));
		Game.Run("click RewardAlertOk", "wait 1");
		Assert.Equal(Vector3.zero, Game.Named("RewardAlert").transform.localScale);
		GoogleMobileAd.IsRewardedVideoReady = true;
		Game.Run("click Watch", "click Watch");
		Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_2"));
		Game.Run("click NextBike", "wait 1");
		Assert.Equal(new[] { false, true, true }, SelectBuyWatch());
		Assert.Equal("3", Text("RewardsToUnlock"));
		Game.NoErrors();
	}

	/// <summary>
	/// Over 150 frames the panel cycles its dots and counts up to 100% as the bar reaches width
	/// 600; the game starts only once the panel hides 1.5 s later.
	/// </summary>
	[Fact]
	public void LoadingFillsCountsThenStartsTheGame()
	{
		Game.Start();
		PlayerPrefs.SetInt("level2", 0);
		Game.Run("click PlayLevels", "frames 1", "click Level2", "frames 1", "click Select");
		Assert.Equal("level2", Application.loadedLevelName);
		LoadingBar bar = Game.Find<LoadingBar>();
		HashSet<string> texts = new HashSet<string>();
		for (int i = 0; i < 150; i++) { Engine.Frame(); texts.Add(bar.loadingText.text); texts.Add(bar.durationText.text); }
		Assert.Superset(new HashSet<string> { "Loading", "Loading.", "Loading..", "Loading...", "1%", "50%", "100%" }, texts);
		Assert.Equal(600f, ((RectTransform)bar.transform).sizeDelta.x);
		Assert.False(GamePlayUIManager.isGameStart);
		Game.Run("wait 1.5");
		Assert.Null(Game.Named("LoadingPanel"));
		Assert.True(GamePlayUIManager.isGameStart);
		Assert.NotNull(Game.Named("Gameplay"));
		Game.NoErrors();
	}

	/// <summary>
	/// A level loaded directly rather than from the level select hides the panel and starts the
	/// game at once.
	/// </summary>
	[Fact]
	public void LoadingPanelHidesAtOnceWhenNotFromLevelSelect()
	{
		Game.Start();
		Load("level2");
		Assert.Null(Game.Named("LoadingPanel"));
		Assert.True(GamePlayUIManager.isGameStart);
		Game.NoErrors();
	}
}
