// The example's game scenes: levelN, MP_Level_N (with MPEssentials), Endless.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Built once by Prefabs and handed to GameManager.Bike; because the field is static, the
		/// same prefabs serve every later level load.
		/// </summary>
		static GameObject[] bikes;
		/// <summary>
		/// Prefabs fills both arrays: seven opponent prefabs and one replay bike per entry of
		/// bikes, at the same index. MPEssentials passes them to ReplayManager.
		/// </summary>
		static Transform[] opponents, riders;
		static Transform flipText, setPrefab;
		static GameObject skyPrefab;
		/// <summary>
		/// Reset on every Level call. It maps each button name to all of its copies across panels,
		/// so the click handler that PanelButton registers can check every copy.
		/// </summary>
		static Dictionary<string, List<Button>> panelButtons;

		/// <summary>
		/// Builds every game scene from one recipe. The shared part comes first: camera, managers,
		/// sounds, UI and the track objects. Then endless scenes add ramps and sets and stop. Other
		/// scenes add a finish line; single-player scenes get one CheckPointManager, and MP scenes
		/// get two CheckPointManagerMP and the track bars.
		/// </summary>
		static void Level(string name)
		{
			// "levelN" gives neither flag, "MP_Level_N" sets mp, and "Endless" (reached through
			// Endless) sets endless.
			bool mp = name.StartsWith("MP_"), endless = name == "Endless";
			// This must run before manager.Bike is assigned, because bikes is only filled there.
			Prefabs();
			panelButtons = new Dictionary<string, List<Button>>();
			BikePos bikePos = B.Obj("BikePos").AddComponent<BikePos>();
			// The camera follows BikePos rather than a bike, so it keeps its target when a crashed
			// bike is replaced.
			B.MainCamera(0f, 3f, -10f).gameObject.AddComponent<SmoothFollow>().target = bikePos.transform;
			B.Obj("Sun", null, 0f, 20f).AddComponent<FollowPlayer>();
			GameManager manager = B.Obj("GameManager").AddComponent<GameManager>();
			manager.Bike = bikes;
			manager.oldBike = B.Obj("oldBike", null, 0f, 1f);

			GameObject sounds = B.Obj("SoundManager");
			SoundManger sound = sounds.AddComponent<SoundManger>();
			sound.engineSound = B.Sound(sounds, "engine");
			sound.crackSound = B.Sound(sounds, "crack");
			sound.crowdSound = B.Sound(sounds, "crowd");
			sound.hitSound = B.Sound(sounds, "hit");
			sound.coinSound = B.Sound(sounds, "coin");
			sound.starsSound = B.Sound(sounds, "stars");
			sound.checkPointSound = B.Sound(sounds, "checkPoint");
			sound.tireLandSound = B.Sound(sounds, "tireLand");
			sound.buttonSound = new AudioClip("button", 0.2f);
			sound.starSound = new AudioClip("star", 0.2f);
			// BikeController calls FlipText.instance to show "Flip" or "2x Flip" text on landing,
			// so this object must exist in every level.
			B.Obj("FlipText").AddComponent<FlipText>().flipTextPrefab = flipText;

			RectTransform canvas = B.Canvas();
			GamePlayUIManager ui = canvas.gameObject.AddComponent<GamePlayUIManager>();
			ButtonHandler handler = B.Obj("ButtonHandler").AddComponent<ButtonHandler>();
			B.Sound(handler.gameObject, "button");
			handler.buttonSound = new AudioClip("button", 0.2f);
			ui.helpScreen = B.Image("HelpScreen", canvas);
			ui.helpTextures = new[] { B.Blank<Sprite>("HelpLevels"), B.Blank<Sprite>("HelpEndless") };
			PanelButton("HelpOk", ui.helpScreen.transform, ui.setDeactiveHelpScreen);
			Transform play = ui.gameplayInterface = B.Rect("Gameplay", canvas);
			// Hold buttons answer to typed "press Right" and "release Right" lines instead of
			// "click". On a centred, pixel-unit canvas they sit 400 pixels left or right of centre
			// and 300 pixels below it.
			B.Hold("Right", play, handler.rightButtonDown, handler.rightButtonUp, 400f, -300f);
			B.Hold("Left", play, handler.leftButtonDown, handler.leftButtonUp, -400f, -300f);
			PanelButton("Pause", play, handler.PauseTheGame);
			ui.scoreText = B.Label("Score", play);
			ui.levelText = B.Label("Level", play);
			ui.coinText = B.Label("Coins", play);
			ui.bonusScore = B.Label("Bonus", play);
			ui.blackBg = B.Rect("BlackBg", canvas);
			ui.loadingBg = B.Rect("LoadingBg", canvas);
			Transform pause = ui.pauseMenu = B.Rect("PauseMenu", canvas);
			Transform win = ui.gameWinMenu = B.Rect("WinMenu", canvas);
			Transform lose = ui.gameLooseMenu = B.Rect("LoseMenu", canvas);
			Transform crash = ui.endlessCrash = B.Rect("EndlessCrash", canvas);
			Transform over = ui.endlessGameOver = B.Rect("EndlessGameOver", canvas);
			// Every overlay starts hidden. A click on one of its buttons prints "not on screen"
			// until GamePlayUIManager activates that panel.
			foreach (Transform panel in new[] { ui.blackBg, ui.loadingBg, pause, win, lose, crash, over }) panel.gameObject.SetActive(false);
			ui.leftFrame = B.Rect("LeftFrame", canvas);
			ui.rightFrame = B.Rect("RightFrame", canvas);
			ui.resumeText = B.Label("ResumeText", pause, "Resume");
			// Each array holds 30 entries. The minimum scores are all zero, and every coin count
			// is 3, which matches the three coins placed further down.
			ui.MIN_SCORE_PER_LEVEL = new int[30];
			ui.MP_MIN_SCORE_PER_LEVEL = new int[30];
			ui.COINS_PER_LEVEL = Enumerable.Repeat(3, 30).ToArray();
			handler.loadingImage = B.Raw("LoadingImage", canvas);

			LevelCompleted completed = win.gameObject.AddComponent<LevelCompleted>();
			completed.headingLabel = B.Label("Heading", win);
			completed.levelScore = B.Label("LevelScore", win);
			completed.descriptionLabel = B.Label("Description", win);
			completed.emptyStarsArray = new RawImage[3];
			completed.filledStarsArray = new RawImage[3];
			for (int i = 0; i < 3; i++)
			{
				completed.emptyStarsArray[i] = B.Raw("EmptyStar" + (i + 1), win);
				completed.filledStarsArray[i] = B.Raw("Star" + (i + 1), win);
			}
			ui.nextLevelButton = PanelButton("NextLevel", win, handler.loadNextLevel).transform;
			ui.skipButton = PanelButton("SkipLevel", lose, ui.WatchVideoToSkipLevel).transform;
			PanelButton("Continue", lose, ui.WatchVideoToContinue);
			PanelButton("CheckPointRestart", lose, ui.restartFromCheckPoint);
			PanelButton("Resume", pause, handler.ResumeTheGame);
			// Restart and Menu get one copy on each of these three panels. All copies share one
			// clicks entry, so typing "click Restart" works while any of these panels is shown.
			foreach (Transform panel in new[] { pause, win, lose })
			{
				PanelButton("Restart", panel, handler.RestartGameNormal);
				PanelButton("Menu", panel, handler.LoadFirstScene);
			}
			PanelButton("LevelSelect", win, handler.LoadAreaScene);
			PanelButton("LevelSelect", lose, handler.LoadAreaScene);
			// This is taken before the endless panels get their buttons, so it holds only the ten
			// buttons parented directly to the win or lose panel.
			ui.alertNonInteractableButtons = panelButtons.Values.SelectMany(list => list).Where(b => b.transform.parent == win || b.transform.parent == lose).ToArray();
			PanelButton("Continue", crash, ui.WatchVideoToContinue);
			PanelButton("GameOver", crash, ui.GameOverEndless);
			GameOver gameOver = over.gameObject.AddComponent<GameOver>();
			gameOver.txt_gameoverHeading = B.Label("GameOverHeading", over, "Game Over");
			gameOver.txt_BestScore = B.Label("BestScoreLabel", over, "Best");
			gameOver.score = B.Label("ScoreValue", over);
			gameOver.bestScore = B.Label("BestScoreValue", over);
			gameOver.newRecordScore = B.Rect("NewRecord", over);
			B.Label("NewRecordText", gameOver.newRecordScore);
			gameOver.nonIntractableButtons = new[] { PanelButton("Restart", over, handler.RestartGameNormal), PanelButton("Menu", over, handler.LoadFirstScene) };

			RectTransform loading = B.Rect("LoadingPanel", canvas);
			RectTransform bar = B.Rect("LoadingBarBg", loading, 0f, 0f, 600f, 20f);
			// The bar starts zero pixels wide inside its 600-pixel background.
			LoadingBar loadingBar = B.Rect("LoadingBar", bar, 0f, 0f, 0f, 20f).gameObject.AddComponent<LoadingBar>();
			loadingBar.loadingText = B.Label("LoadingText", loading);
			loadingBar.durationText = B.Label("LoadingPercent", loading);

			// Both colliders are solid. "touch Ground" sends collision messages to the bike root,
			// which grounds BikeController, and trigger messages to the bike's "body trigger"
			// child.
			B.Collider(B.Obj("Ground", null, 50f, 0f), false, "Ground");
			B.Collider(B.Obj("World", null, 50f, -5f), false, "World");
			for (int i = 1; i <= 3; i++)
			{
				// The coins sit at x 10, 20 and 30. Their trigger colliders mean any contact with
				// them sends trigger messages, never collision messages.
				GameObject coin = B.Obj("Coin" + i, null, 10f * i, 1f);
				coin.AddComponent<CapsuleCollider>().isTrigger = true;
				coin.tag = "Coin";
			}
			// Each trigger zone sits a few units before the object it drives; for example, the
			// MoveTrigger zone at x 35 drives the MoveCube at x 38. Later zones pair up into
			// on/off stretches: speed from x 60 to 65, spin from x 70 to 75.
			MoveCubeTrigger move = Zone("MoveTrigger", 35f).AddComponent<MoveCubeTrigger>();
			move.droppingCube = B.Obj("MoveCube", null, 38f, 6f).transform;
			move.yRange = 1f;
			RotateToTrigger rotate = Zone("RotateTrigger", 40f).AddComponent<RotateToTrigger>();
			rotate.droppingCube = B.Obj("RotateCube", null, 43f, 2f).transform;
			rotate.zRange = 90f;
			ScaleToTrigger scale = Zone("ScaleTrigger", 45f).AddComponent<ScaleToTrigger>();
			scale.droppingCube = B.Obj("ScaleCube", null, 48f, 2f).transform;
			scale.yRange = 3f;
			DisableObject disable = Zone("DisableTrigger", 55f).AddComponent<DisableObject>();
			disable.objectToDisable = B.Obj("Barrel", null, 56f, 1f);
			disable.destroyEffect = B.Obj("BarrelBlast", null, 56f, 1f);
			disable.destroyEffect.SetActive(false);
			Zone("SpeedZone", 60f).AddComponent<TriggerFeatures>().enableSpeed = true;
			Zone("SpeedEnd", 65f).AddComponent<TriggerFeatures>().disableSpeed = true;
			TriggerFeatures spin = Zone("SpinZone", 70f).AddComponent<TriggerFeatures>();
			spin.enableInAirRotationSpeed = true;
			spin.inAirRotationSpeed = 10f;
			Zone("SpinEnd", 75f).AddComponent<TriggerFeatures>().disableInAirRotationSpeed = true;
			Zone("ZoomZone", 80f).AddComponent<TriggerFeatures>().enableZoomEffect = true;

			if (endless)
			{
				RampManager ramps = B.Obj("RampManager").AddComponent<RampManager>();
				ramps.ramps = new Transform[4];
				// Passing false makes the four ramps solid. All of them start at x 0.
				for (int i = 0; i < 4; i++) ramps.ramps[i] = Zone("Ramp" + (i + 1), 0f, false).transform;
				SetsManager sets = B.Obj("SetsManager").AddComponent<SetsManager>();
				sets.setPrefab = setPrefab;
				sets.setReference = B.Obj("Sets").transform;
				sets.skyPrefab = skyPrefab;
				sets.skySpawnPoint = B.Obj("Skies", null, 0f, 10f, 50f).transform;
				sets.changeDirection = SetsManager.changeDir.right;
				// Endless scenes return here, so they get no finish line, fuel stand or
				// checkpoints.
				return;
			}
			Zone("FinishLine", 100f, true, "Finish").AddComponent<FinishLine>();
			GameObject stand = B.Obj("FuelStand", null, 50f, 0f);
			B.Animation(stand, "FuelStandOpen");
			if (!mp)
			{
				CheckPointManager checkPoint = Zone("CheckPoint1", 50f).AddComponent<CheckPointManager>();
				checkPoint.fuelStationStand = stand;
				checkPoint.checkPointSpawnPoint = B.Obj("SpawnPoint", checkPoint.transform, 0f, 1f).transform;
				return;
			}
			string[] tags = { "CheckPoint", "respawnCP" };
			for (int i = 0; i < 2; i++)
			{
				// With i = 0 this gives CheckPoint1 at x 50 tagged "CheckPoint", holding the fuel
				// stand. With i = 1 it gives CheckPoint2 at x 75 tagged "respawnCP", with no
				// stand.
				CheckPointManagerMP checkPoint = Zone("CheckPoint" + (i + 1), 50f + 25f * i, true, tags[i]).AddComponent<CheckPointManagerMP>();
				checkPoint.fuelStationStand = i == 0 ? stand : null;
				checkPoint.respawnPoint = B.Obj("SpawnPoint" + (i + 1), checkPoint.transform, 0f, 1f).transform;
			}
			TrackTarget track = B.Rect("TrackBars", canvas, 0f, 330f).gameObject.AddComponent<TrackTarget>();
			track.playerPathLength = B.Rect("PlayerBar", track.transform, 0f, 0f, 400f, 10f);
			track.opponentPathLength = B.Rect("OpponentBar", track.transform, 0f, -20f, 400f, 10f);
			track.playerPathIndicator = B.Rect("PlayerDot", track.playerPathLength, 0f, 0f, 20f, 20f);
			track.opponentPathIndicator = B.Rect("OpponentDot", track.opponentPathLength, 0f, 0f, 20f, 20f);
			track.opponentTrackerImage = B.Raw("OpponentFace", track.opponentPathIndicator);
			// There are twenty entries, each 100, which is the same value as the finish line's x.
			track.lenghts = Enumerable.Repeat(100f, 20).ToArray();
		}

		// A click goes through while any of the button's copies (one per panel) is on screen.
		static Button PanelButton(string name, Transform panel, Action onClick)
		{
			Button button = B.Button(name, panel, onClick);
			List<Button> copies;
			if (!panelButtons.TryGetValue(name, out copies)) panelButtons[name] = copies = new List<Button>();
			copies.Add(button);
			// This replaces the single-button entry that B.Button registered. Since the last
			// registration keeps its onClick, every copy under one name here is given the same
			// handler.
			Host.clicks[name] = () =>
			{
				if (copies.Any(b => b && b.gameObject.activeInHierarchy && b.interactable)) onClick();
				else Console.WriteLine("(" + name + " is not on screen)");
			};
			return button;
		}

		static GameObject Zone(string name, float x, bool trigger = true, string tag = "Untagged")
		{
			// Every zone stands one unit up at its x, with a trigger collider unless told
			// otherwise.
			GameObject zone = B.Obj(name, null, x, 1f);
			B.Collider(zone, trigger, tag);
			return zone;
		}

		// Made once per engine: prefabs survive scene loads.
		static void Prefabs()
		{
			// Unity's bool test on bikes[0] becomes false once that object is destroyed, so a
			// freshly reset engine rebuilds every prefab.
			if (bikes != null && bikes[0]) return;
			// One win effect prefab is shared by all bikes. The opponent ragdoll's hips Rigidbody
			// is found through HipsContainer.
			GameObject winEffect = Engine.Prefab(B.Obj("WinEffect")), ragdoll = B.Obj("OpponentRagdoll");
			ragdoll.AddComponent<HipsContainer>().hips = B.Obj("hips", ragdoll.transform).AddComponent<Rigidbody>().transform;
			Engine.Prefab(ragdoll);
			bikes = new GameObject[BIKES];
			riders = new Transform[BIKES];
			for (int i = 0; i < BIKES; i++)
			{
				GameObject bike = B.Obj("Bike" + (i + 1));
				B.Collider(bike, false, "Bike");
				BikeController controller = bike.AddComponent<BikeController>();
				GameObject trigger = B.Obj("body trigger", bike.transform);
				// The bike root's collider is solid and tagged "Bike". This child's collider is a
				// trigger tagged "Player", so contacts with it reach CoinManager and BodyTrigger
				// as trigger messages.
				B.Collider(trigger, true, "Player");
				trigger.AddComponent<CoinManager>();
				trigger.AddComponent<BodyTrigger>();
				controller.winEffects = new[] { B.Obj("Confetti", bike.transform) };
				controller.winEffects[0].SetActive(false);
				// Child 2, the body, is the camera anchor GameManager hands to BikePos.
				controller.body = B.Obj("body", bike.transform).AddComponent<Rigidbody>();
				// Rider sets this flag only when the component is an AnimationHandler, so it is
				// also set here directly.
				Rider<AnimationHandling>(controller.body.transform).leftRightAnimation = true;
				controller.characterRagdoll = B.Obj("ragdoll", controller.body.transform);
				// BikeController.Crash activates this ragdoll.
				controller.characterRagdoll.SetActive(false);
				controller.winEffect = winEffect;
				bikes[i] = Engine.Prefab(bike);

				PlayerVehicle replay = B.Obj("ReplayBike" + (i + 1)).AddComponent<PlayerVehicle>();
				replay.vehicleMaterial = B.Blank<Material>("Bike" + (i + 1));
				// Replay bike i matches playable bike i, because riders is filled at the same
				// index.
				replay.animationCharacter = Rider<ReplayPlayerAnimationHandler>(replay.transform).transform;
				riders[i] = Engine.Prefab(replay.gameObject).transform;
			}
			opponents = new Transform[7];
			for (int i = 0; i < 7; i++)
			{
				OpponentVehicle opponent = B.Obj("Opponent" + (i + 1)).AddComponent<OpponentVehicle>();
				B.Collider(opponent.gameObject, false, "Opponent");
				opponent.animationCharacter = Rider<OpponentAnimationHandler>(opponent.transform).transform;
				opponent.characterNames = new[] { "Rider " + (i + 1) };
				opponent.ragdollPrefab = ragdoll;
				opponents[i] = Engine.Prefab(opponent.gameObject).transform;
			}
			RectTransform flip = B.Rect("FlipTextPrefab", null);
			B.Label("FlipLabel", flip);
			flipText = Engine.Prefab(flip.gameObject).transform;
			setPrefab = Piece("Set", "ChangeToLast", 100f).transform;
			skyPrefab = Piece("Sky", "ChangeSky", 300f);
		}

		static T Rider<T>(Transform vehicle) where T : MonoBehaviour
		{
			GameObject rider = B.Obj("rider", vehicle);
			B.Animation(rider, "RIDING", "LEFT", "RIGHT");
			// The `as` cast yields null for components that are not AnimationHandlers. That is why
			// the return value comes from GetComponent<T>() instead of from this cast.
			AnimationHandler handler = rider.AddComponent<T>() as AnimationHandler;
			if (handler != null) handler.leftRightAnimation = true;
			return rider.GetComponent<T>();
		}

		static GameObject Piece(string name, string trigger, float length)
		{
			GameObject piece = B.Obj(name);
			SetHandler handler = piece.AddComponent<SetHandler>();
			handler.length = B.Obj("Length", piece.transform).transform;
			handler.length.localScale = new Vector3(length, 1f, 1f);
			// The trigger sits halfway along the piece and is tagged with its own name. For
			// example, a Set of length 100 places "ChangeToLast" at local x 50.
			B.Collider(B.Obj(trigger, piece.transform, length / 2f), true, trigger);
			return Engine.Prefab(piece);
		}

		static void MPEssentials()
		{
			GameObject tool = B.Obj("GhostTool");
			// GhostReplayStruct parents its replay copies under GhostTool.ghostParent, which needs
			// this child object.
			B.Obj("ghostParent", tool.transform);
			tool.AddComponent<GhostTool>();
			tool.AddComponent<GhostRecordHandler>();
			tool.AddComponent<GhostReplayHandler>();
			GameObject follower = B.Obj("PlayerFollower");
			follower.AddComponent<FollowTarget>();
			// GhostData comes first on purpose, so it becomes element 0 of the recording, the data
			// carrier. GhostBike rides under PlayerFollower.
			Ghostable[] ghosts = { Ghost("GhostData", "data", null), Ghost("GhostBike", "bike", follower.transform) };
			GameObject recorder = B.Obj("RecordingManager");
			RecordingManager recording = recorder.AddComponent<RecordingManager>();
			// The clone gives RecordingManager its own array, though both arrays hold the same two
			// Ghostables.
			recording.targets = (Ghostable[])ghosts.Clone();
			// With --record-opponent the run records the opponent instead of showing one. Program
			// then copies the resulting Level_*.ghost files into the shipped streaming assets.
			recording.isOpponentRecording = recordOpponent;
			recording.showOpponentReplay = !recordOpponent;
			recording.TestingReplay = true;
			recording.opponentReplayFileNum = 1;
			recorder.AddComponent<StreamFileReader>();
			recorder.AddComponent<RecordHelper>().objectsToRecord = ghosts;
			RectTransform canvas = B.Canvas("ReplayCanvas");
			// These use B.Button rather than PanelButton, so each click checks only its own single
			// button.
			B.Button("WatchReplay", canvas, recording.ShowPlayerReplay, -400f, 250f);
			B.Button("CancelReplay", canvas, recording.CancelPlayerReplay, 400f, 250f);
			ReplayManager replays = B.Obj("ReplayManager").AddComponent<ReplayManager>();
			replays._opponentVehiclesPrefab = opponents;
			replays._playersVehiclesPrefab = riders;
		}

		public static Ghostable Ghost(string name, string id, Transform parent)
		{
			GameObject go = B.Obj(name, parent);
			Ghostable ghost = go.AddComponent<Ghostable>();
			ghost.id = id;
			ghost.meshRender = go.AddComponent<MeshRenderer>();
			// With an empty materialsPath, InstantiateSavedMesh loads no material when it has to
			// build a blank object for this id.
			ghost.materialsPath = new string[0];
			ghost.bones = new Ghostable[0];
			return ghost;
		}

		/// <summary>
		/// Endless shares the level recipe; the name "Endless" sets Level's endless flag.
		/// </summary>
		static void Endless() { Level("Endless"); }
	}
}
