// Gameplay (level start, riding and flips, coins, crash, checkpoints, finish, pause and leave,
// endless) played in the example's level scenes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh game through Game.Start, directly or through Load, so static fields
/// such as GamePlayUIManager.score begin from their first values. The tests run one at a time
/// because the assembly turns off parallel runs.
/// </summary>
public class GameplayTests
{
	/// <summary>
	/// These are read through the singletons on every use because a scene reload replaces the
	/// instances; the pause test checks that UI is a different object after Restart.
	/// </summary>
	static GamePlayUIManager UI { get { return GamePlayUIManager.instance; } }
	static BikeController Bike { get { return BikeController.instance; } }
	/// <summary>
	/// This uses activeInHierarchy, so an object whose parent is inactive counts as hidden even
	/// when it is active itself.
	/// </summary>
	static bool Shown(Transform t) { return t.gameObject.activeInHierarchy; }

	// A level entered the way level select leaves it: the level picked and open.
	static void Load(string scene, int level = 3)
	{
		// The selected level and a 0 in its "levelN" key are set before the scene loads, so they
		// are in place when its scripts start. The finish tests read 0 back as an open level and
		// -1 as a locked one. One frame plus half a second lets the scene build.
		Game.Start();
		ScrollLevel.selectedLevel = level;
		PlayerPrefs.SetInt("level" + level, 0);
		Application.LoadLevel(scene);
		Engine.Frame();
		Game.Run("wait 0.5");
	}

	/// <summary>
	/// This compares only x and y, each to two decimal places; z is not checked.
	/// </summary>
	static void At(float x, float y, Vector3 actual)
	{
		Assert.Equal(x, actual.x, 2);
		Assert.Equal(y, actual.y, 2);
	}

	[Fact]
	public void LevelOneStartsWithSelectedBikeHelpScreenAndLabels()
	{
		Game.Start();
		// Both prefs are set before the menu clicks, and with them in place the test expects
		// NextBike then Select to spawn Bike2 at (0, 1).
		PlayerPrefs.SetInt("FistTimeFlagFobBike", 1);
		PlayerPrefs.SetInt("BikeStatus_2", 1);
		Game.Run("click PlayLevels", "wait 1", "click Level1", "wait 1", "click NextBike", "wait 1", "click Select", "wait 3");
		Assert.Equal(GameManager.GameType.racing, GameManager.gameType);
		Assert.Equal("Bike2(Clone)", Bike.name);
		At(0f, 1f, Bike.transform.position);
		Assert.Equal("Level 1", UI.levelText.text);
		Assert.True(Shown(UI.helpScreen.transform));
		Assert.False(GamePlayUIManager.isGameStart);
		Game.Run("click HelpOk");
		Assert.False(Shown(UI.helpScreen.transform));
		Assert.True(Shown(UI.gameplayInterface) && GamePlayUIManager.isGameStart);
		// The counters are written directly, and one frame lets the labels catch up. The coin
		// label shows the count over a total of 3.
		GamePlayUIManager.score = 4;
		GamePlayUIManager.coinsCollected = 2;
		Game.Run("frames 1");
		Assert.Equal("Score : 4", UI.scoreText.text);
		Assert.Equal("2/3", UI.coinText.text);
		Game.NoErrors();
	}

	/// <summary>
	/// Each row ties a scene name to a game type. Only the Challenge scene gets a RecordingManager.
	/// Endless and Challenge wait on the help screen, while the racing level starts playing at
	/// once.
	/// </summary>
	[Theory]
	[InlineData("level3", GameManager.GameType.racing, false)]
	[InlineData("Endless", GameManager.GameType.endless, true)]
	[InlineData("MP_Level_2_Endless", GameManager.GameType.Challenge, true)]
	public void SceneNameSetsGameTypeAndHelpScreen(string scene, GameManager.GameType type, bool help)
	{
		Load(scene);
		Assert.Equal(type, GameManager.gameType);
		Assert.Equal(type == GameManager.GameType.Challenge, Game.Find<RecordingManager>() != null);
		Assert.Equal(help, Shown(UI.helpScreen.transform));
		Assert.Equal(!help, GamePlayUIManager.isGameStart);
		Game.NoErrors();
	}

	[Fact]
	public void RightDrivesLeftBrakesAndAFullTurnInTheAirScoresAFlip()
	{
		Load("level3");
		// The bike drives right from a ground contact for a second: x passes 5 and the speed
		// settles at 20, the value the zone test later sees restored.
		Game.Run("touch Ground", "press Right", "wait 1");
		Assert.True(Bike.body.position.x > 5f);
		Assert.Equal(20f, Bike.body.velocity.x, 2);
		// Holding Left for 1.1 seconds is expected to bring the x velocity to 0.
		Game.Run("release Right", "press Left", "wait 1.1");
		Assert.Equal(0f, Bike.body.velocity.x, 2);
		// The landing count is taken here so that only the landing after the airborne turn is
		// counted.
		int lands = SoundManger.instance.tireLandSound.playCount;
		// Right is held in the air for 1.5 seconds, which is enough for one whole turn. The next
		// test shows that 1 second scores none and 3 seconds scores two.
		Game.Run("release Left", "leave Ground", "press Right", "wait 1.5", "touch Ground");
		Assert.Equal(GamePlayUIManager.GIVE_FLIP_SCORE, GamePlayUIManager.score);
		Assert.Equal("Flip", Game.Named("FlipLabel").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(lands + 1, SoundManger.instance.tireLandSound.playCount);
		Game.NoErrors();
	}

	[Theory]
	[InlineData("wait 1", 0, null)]
	[InlineData("wait 3", 2, "2x Flip")]
	public void TurnsInTheAirScoreOneFlipEachWholeTurn(string turn, int flips, string text)
	{
		Load("level3");
		// The bike touches Ground first and then leaves it, so the turn is made in the air after a
		// real ground contact.
		Game.Run("touch Ground", "leave Ground", "press Right", turn, "touch Ground");
		Assert.Equal(flips * GamePlayUIManager.GIVE_FLIP_SCORE, GamePlayUIManager.score);
		GameObject label = Game.Named("FlipLabel");
		// Unity's object truth test turns a missing label into null, which matches the row that
		// expects no label.
		Assert.Equal(text, label ? label.GetComponent<UnityEngine.UI.Text>().text : null);
		Game.NoErrors();
	}

	[Fact]
	public void TriggerZonesSetAndRestoreSpeedSpinAndZoom()
	{
		Load("level3");
		// Each zone changes one value. The speed becomes 70 and the air spin 10, and SpinEnd puts
		// the spin back to 5.
		Game.Run("touch SpeedZone");
		Assert.Equal(70f, Bike.speed);
		Game.Run("touch SpinZone");
		Assert.Equal(10f, Bike.inAirRotationSpeed);
		Game.Run("touch SpinEnd");
		Assert.Equal(5f, Bike.inAirRotationSpeed);
		// The camera's field of view changes over time, so it is read only after 2 seconds. It
		// reaches 55 in the zoom zone and is back at 35 once SpeedEnd also returns the speed to
		// 20.
		Game.Run("touch ZoomZone", "wait 2");
		Assert.Equal(55f, Camera.main.fieldOfView, 2);
		Game.Run("touch SpeedEnd", "wait 2");
		Assert.Equal(20f, Bike.speed);
		Assert.Equal(35f, Camera.main.fieldOfView, 2);
		Game.NoErrors();
	}

	[Fact]
	public void CoinCountsOnceWithSoundAndFliesAway()
	{
		Load("level3");
		// A reference is kept before the touch because the coin is later destroyed. The second
		// touch must neither count it again nor replay the sound.
		GameObject coin = Game.Named("Coin1");
		Game.Run("touch Coin1", "touch Coin1");
		Assert.Equal("1/3", UI.coinText.text);
		Assert.Equal("ignore", coin.tag);
		Assert.Equal(1, SoundManger.instance.coinSound.playCount);
		Assert.NotEqual(10f, coin.transform.position.x);
		Game.Run("wait 1");
		// Unity's equality makes a destroyed object equal null, which shows the coin is gone after
		// it has flown off.
		Assert.True(coin == null);
		Game.NoErrors();
	}

	[Fact]
	public void WorldContactCrashesShowsLoseMenuAndResetsObstacles()
	{
		Load("level3");
		Transform move = Game.Named("MoveCube").transform, rotate = Game.Named("RotateCube").transform, scale = Game.Named("ScaleCube").transform;
		GameObject barrel = Game.Named("Barrel");
		// The triggers start the three obstacle tweens and hide the barrel. After 1.1 seconds each
		// tween has reached its goal: move y 1, rotate z 90 and scale y 3, with the other axes
		// unchanged.
		Game.Run("touch MoveTrigger", "touch RotateTrigger", "touch ScaleTrigger", "touch DisableTrigger", "wait 1.1");
		Assert.Equal(1f, move.position.y, 2);
		Assert.Equal(90f, rotate.eulerAngles.z, 1);
		Assert.Equal(3f, scale.localScale.y, 2);
		Assert.True(rotate.eulerAngles.x == 0f && rotate.eulerAngles.y == 0f && scale.localScale.x == 1f && scale.localScale.z == 1f);
		Assert.False(barrel.activeSelf);
		// Pause is clicked straight after the crash, and the test expects it to do nothing: no
		// pause menu, and the time scale stays at 1.
		Game.Run("touch World", "click Pause");
		Assert.Equal(1, SoundManger.instance.crackSound.playCount);
		Assert.True(BikeController.crashed && Bike.characterRagdoll.activeSelf);
		Assert.False(Shown(UI.pauseMenu));
		Assert.Equal(1f, Time.timeScale);
		// One frame after the crash the obstacles are back at their starting values: y 6, z 0 and
		// scale 1.
		Game.Run("frames 1");
		Assert.Equal(6f, move.position.y, 2);
		Assert.Equal(0f, rotate.eulerAngles.z, 1);
		Assert.Equal(1f, scale.localScale.y, 2);
		// After 1.5 seconds the body is kinematic and the lose menu shows Skip. After 5 more
		// seconds the barrel is active again.
		Game.Run("wait 1.5");
		Assert.True(Bike.body.isKinematic);
		Assert.True(Shown(UI.gameLooseMenu) && Shown(UI.skipButton));
		Game.Run("wait 5");
		Assert.True(barrel.activeSelf);
		// Skipping is expected to open level 4 (0) and return to AreaScene within two frames.
		Game.Run("click SkipLevel", "frames 2");
		Assert.Equal(0, PlayerPrefs.GetInt("level4"));
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Game.NoErrors();
	}

	[Fact]
	public void ACrashMidwayStopsTheObstaclesAtTheirStart()
	{
		Load("level3");
		Transform move = Game.Named("MoveCube").transform, rotate = Game.Named("RotateCube").transform, scale = Game.Named("ScaleCube").transform;
		// A crash 0.5 seconds into the tweens still returns each obstacle to its start, and they
		// stay there for the following second.
		Game.Run("touch MoveTrigger", "touch RotateTrigger", "touch ScaleTrigger", "wait 0.5", "touch World", "wait 1");
		Assert.Equal(6f, move.position.y, 2);
		Assert.Equal(0f, rotate.eulerAngles.z, 1);
		Assert.Equal(1f, scale.localScale.y, 2);
		Game.NoErrors();
	}

	[Theory]
	[InlineData(false, -1)]
	[InlineData(true, 0)]
	public void SkipButtonNeedsAReadyVideoAndALockedNextLevel(bool ready, int next)
	{
		Load("level3");
		GoogleMobileAd.IsRewardedVideoReady = ready;
		PlayerPrefs.SetInt("level4", next);
		Game.Run("touch World", "wait 1.5");
		Assert.True(Shown(UI.gameLooseMenu));
		Assert.False(Shown(UI.skipButton));
		Game.NoErrors();
	}

	[Fact]
	public void CheckPointStoresSpawnAndAVideoContinueRespawnsThere()
	{
		Load("level3");
		// Touching the checkpoint twice plays its sound once and stores (50, 2) as the spawn
		// point.
		Game.Run("touch CheckPoint1", "leave CheckPoint1", "touch CheckPoint1", "leave CheckPoint1");
		Assert.Equal(1, SoundManger.instance.checkPointSound.playCount);
		At(50f, 2f, GameManager.newBikePos);
		// Continue after a crash is expected to log the stub's rewarded-video line, put the bike
		// at the stored spawn and close the lose menu. Play resumes 0.7 seconds later.
		Game.Run("touch World", "wait 1.5", "click Continue");
		Assert.Contains("Ad: rewarded video shown", Game.Log);
		At(50f, 2f, Bike.transform.position);
		Assert.False(Shown(UI.gameLooseMenu));
		Game.Run("wait 0.7");
		Assert.True(GamePlayUIManager.isGameStart && !BikeController.crashed && !Bike.body.isKinematic);
		Game.NoErrors();
	}

	[Theory]
	[InlineData("", 0f, 0f, 2f)]
	[InlineData("CheckPoint2 CheckPoint1", 0f, 75f, 3f)]
	[InlineData("CheckPoint1", 0f, 50f, 3f)]
	[InlineData("CheckPoint1", 60f, 60f, 3f)]
	public void ChallengeRespawnFollowsCheckPointTagAndPlayer(string checkPoints, float playerX, float x, float y)
	{
		Load("MP_Level_1", 1);
		// The rows give the respawn point. With no checkpoint it is (0, 2), and CheckPoint2 gives
		// (75, 3) even when CheckPoint1 is touched after it. CheckPoint1 alone gives (50, 3), or
		// the player's x of 60 when the player is past it.
		foreach (string checkPoint in checkPoints.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Game.Run("touch " + checkPoint);
		Bike.body.position = new Vector3(playerX, 1f, 0f);
		Game.Run("touch World", "wait 1.5", "click CheckPointRestart");
		At(x, y, Bike.transform.position);
		Game.NoErrors();
	}

	[Fact]
	public void FinishingFirstUnlocksNextLevelSavesStarsAndShowsWin()
	{
		Load("level3");
		// A score of 11 is expected to give 3 stars, open level 4 and show the win menu with three
		// stars.
		GamePlayUIManager.score = 11;
		Game.Run("touch FinishLine", "wait 5");
		Assert.Equal(0, PlayerPrefs.GetInt("level4"));
		Assert.Equal(3, PlayerPrefs.GetInt("level3"));
		Assert.True(Shown(UI.gameWinMenu) && Shown(UI.nextLevelButton));
		Assert.Equal("You Won !", Game.Named("Heading").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("11", Game.Named("LevelScore").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Game.Named("Star3") != null);
		Game.NoErrors();
	}

	[Fact]
	public void ALevelLoadedByNameSavesAndLeadsOnFromItsOwnNumber()
	{
		Game.Start();
		// The scene is loaded by name without setting ScrollLevel.selectedLevel, yet the test
		// expects level 3 to be saved, level 4 opened, level 2 left at -1 and NextLevel to select
		// 4.
		Application.LoadLevel("level3");
		Game.Run("frames 1", "wait 0.5");
		GamePlayUIManager.score = 11;
		Game.Run("touch FinishLine", "wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("level4"));
		Assert.Equal(3, PlayerPrefs.GetInt("level3"));
		Assert.Equal(-1, PlayerPrefs.GetInt("level2"));
		Game.Run("click NextLevel", "wait 0.5");
		Assert.Equal(4, ScrollLevel.selectedLevel);
		Game.NoErrors();
	}

	[Theory]
	[InlineData("level3", 0, 5, 0, 1)]
	[InlineData("level3", 0, 10, 3, 3)]
	[InlineData("MP_Level_3", 10, 14, 0, 2)]
	public void StarsFromScoreThresholdsSavedWhenNotLower(string scene, int mpMin, int score, int before, int saved)
	{
		Load(scene);
		// This swaps the last character of the scene name for 3. Every row's scene already ends in
		// 3, so "level3" stays "level3" and "MP_Level_3" stays "MP_Level_3".
		string key = scene.Substring(0, scene.Length - 1) + 3;
		PlayerPrefs.SetInt(key, before);
		// Index 2 holds the third level's minimum. Rows: level3 with score 5 from 0 saves 1;
		// level3 with score 10 keeps 3; MP_Level_3 with a minimum of 10 and a score of 14 saves 2.
		UI.MP_MIN_SCORE_PER_LEVEL[2] = mpMin;
		GamePlayUIManager.score = score;
		Game.Run("touch FinishLine");
		Assert.Equal(saved, PlayerPrefs.GetInt(key));
		Game.NoErrors();
	}

	[Fact]
	public void OpponentFirstLosesAndUnlocksNothing()
	{
		Load("MP_Level_3");
		PlayerPrefs.SetInt("MP_Level_3", 1);
		// The finish object is renamed OpponentWin and touched under that name. The test expects a
		// loss, no next-level button, MP_Level_4 still at -1, and the saved 1 not raised by the
		// score of 20.
		Game.Named("FinishLine").name = "OpponentWin";
		GamePlayUIManager.score = 20;
		Game.Run("touch OpponentWin", "wait 5");
		Assert.Equal("You Lost", Game.Named("Heading").GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(Shown(UI.nextLevelButton));
		Assert.Equal(-1, PlayerPrefs.GetInt("MP_Level_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("MP_Level_3"));
		Game.NoErrors();
	}

	[Fact]
	public void PauseFreezesTimeUntilResumeRestartReloadsAndMenuLeaves()
	{
		Load("level3");
		// Pause drops the time scale near 0, swaps the menus and logs the stub's interstitial
		// line. Resume puts the scale back to 1.
		Game.Run("click Pause");
		Assert.True(Shown(UI.pauseMenu) && !Shown(UI.gameplayInterface));
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("Ad: interstitial shown", Game.Log);
		Game.Run("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown(UI.gameplayInterface) && !Shown(UI.pauseMenu));
		GamePlayUIManager before = UI;
		// Restart reloads level3, which gives a new GamePlayUIManager. Menu then leads to
		// FirstScene with the time scale at 1.
		Game.Run("click Pause", "click Restart", "frames 2");
		Assert.NotSame(before, UI);
		Assert.Equal("level3", Application.loadedLevelName);
		Game.Run("click Pause", "click Menu", "wait 0.5");
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Game.NoErrors();
	}

	[Fact]
	public void ASceneAskedForWhilePausedStillLoads()
	{
		Load("level3");
		Game.Run("click Pause");
		// The upgrade scene is asked for while the game is still paused, and the test expects
		// BikeSelection to load with the time scale reset to 1.
		ButtonHandler.instance.loadUpgradeScene();
		Game.Run("wait 0.5");
		Assert.Equal("BikeSelection", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Game.NoErrors();
	}

	[Theory]
	[InlineData(3, "NextLevel", "BikeSelection", 4)]
	[InlineData(30, "NextLevel", "BikeSelection", 30)]
	[InlineData(3, "LevelSelect", "AreaScene", 3)]
	public void WinMenuLeavesForNextLevelUpToThirtyOrLevelSelect(int level, string button, string scene, int selected)
	{
		Load("level" + level, level);
		Game.Run("touch FinishLine", "wait 3", "click " + button, "wait 0.5");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(selected, ScrollLevel.selectedLevel);
		Game.NoErrors();
	}

	[Fact]
	public void EndlessPlacesRampsAheadMovesTrackAndSkyAndShowsBonus()
	{
		Load("Endless");
		Game.Run("click HelpOk");
		// Two ramps start active at x 40 and 80. With the bike moved to 75, one second later the
		// active ramps are at 80, 120 and 160, each 40 apart.
		Assert.Equal(new[] { 40f, 80f }, Ramps());
		Bike.body.position = new Vector3(75f, 1f, 0f);
		Game.Run("wait 1");
		Assert.Equal(new[] { 80f, 120f, 160f }, Ramps());
		// The parents are taken before each touch because the touch moves them: the track set to x
		// 200 and the sky to x 900.
		Transform set = Game.Named("ChangeToLast").transform.parent;
		Game.Run("touch ChangeToLast");
		Assert.Equal(200f, set.position.x, 2);
		Transform sky = Game.Named("ChangeSky").transform.parent;
		Game.Run("touch ChangeSky");
		Assert.Equal(900f, sky.position.x, 2);
		GamePlayUIManager.score = 1;
		Game.Run("frames 1");
		// One frame after the score changes, the bonus label shows "1 +". The score label reads
		// "1" 0.3 seconds later.
		Assert.Equal("1 +", UI.bonusScore.text);
		Game.Run("wait 0.3");
		Assert.Equal("1", UI.scoreText.text);
		Game.NoErrors();
	}

	static float[] Ramps()
	{
		// Only active ramps are counted, and they are sorted by x so the order in which they were
		// placed does not matter.
		return RampManager.instance.ramps.Where(r => r.gameObject.activeSelf).Select(r => r.position.x).OrderBy(x => x).ToArray();
	}

	[Fact]
	public void EndlessCrashOffersOneContinueThenGameOverWithNewBest()
	{
		Load("Endless");
		Game.Run("click HelpOk");
		GamePlayUIManager.score = 3;
		Game.Run("touch World", "wait 1.5");
		Assert.True(Shown(UI.endlessCrash));
		// The first crash offers Continue. The second goes to game over and saves 3 as the best
		// score. The failure line in the log follows from the Social stub refusing every sign-in.
		Game.Run("click Continue", "wait 1", "touch World", "wait 2");
		Assert.False(Shown(UI.endlessCrash));
		Assert.True(Shown(UI.endlessGameOver));
		Assert.Equal(3, PlayerPrefs.GetInt("BestFlipScore"));
		Assert.Equal("Best Score \n3", Game.Named("NewRecordText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Contains("Failed: User not authenticated!", Game.Log);
		Game.NoErrors();
	}

	[Fact]
	public void GameOverKeepsBestWhenNotBeaten()
	{
		Load("Endless");
		// A best of 10 is not beaten by 5, so it is kept and shown, there is no NewRecord object,
		// and no sign-in failure appears in the log.
		PlayerPrefs.SetInt("BestFlipScore", 10);
		Game.Run("click HelpOk");
		GamePlayUIManager.score = 5;
		Game.Run("touch World", "wait 1.5", "click GameOver", "wait 2");
		Assert.True(Shown(UI.endlessGameOver));
		Assert.Equal(10, PlayerPrefs.GetInt("BestFlipScore"));
		Assert.Equal("10", Game.Named("BestScoreValue").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Null(Game.Named("NewRecord"));
		Assert.DoesNotContain("not authenticated", Game.Log);
		Game.NoErrors();
	}
}
