// Ghost files and the opponent race with its replays.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class GhostTests
{
	/// <summary>
	/// Replay files shipped with the game, and those saved or received on the editor platform, are
	/// read and written here; the round-trip test runs as Android, and its saved file appears under
	/// persistentDataPath instead.
	/// </summary>
	static string Folder { get { return Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/"; } }

	// A Challenge level loaded straight away (not from the level select), as the editor plays a scene.
	static GhostTool Level(string name, RuntimePlatform platform = RuntimePlatform.WindowsEditor)
	{
		// One frame runs after LoadLevel so the loaded scene's objects have started before
		// GhostTool.instance is read; a test that reloads a scene later must read
		// GhostTool.instance again rather than reuse this result.
		Game.Fresh();
		Application.platform = platform;
		Application.LoadLevel(name);
		Engine.Frame();
		return GhostTool.instance;
	}

	/// <summary>
	/// FirstOrDefault gives null when no loaded replay has this ID, which is how the tests check
	/// that a stopped or replaced replay was removed; Ghost throws NullReferenceException for such
	/// an ID, and Last throws on an empty collection.
	/// </summary>
	static GhostReplayContainer Replay(string id) { return GhostReplayHandler.recordedObjects.FirstOrDefault(c => c.uniqueID == id); }

	// The ghost the vehicles and progress bars follow: the last one of a replay.
	static Transform Ghost(string id) { return Replay(id).replayCollection.Last().ghostObject.transform; }

	/// <summary>
	/// Records a skinned probe with one bone, saves it, loads it back and replays it, checking
	/// sampling, in-between filling, positions, visibility and cleanup.
	/// </summary>
	[Fact]
	public void GhostFileRoundTripReplaysTheRecordedMoves()
	{
		// On a device the tool saves and loads in the same (persistent) folder.
		GhostTool tool = Level("MP_Level_1", RuntimePlatform.Android);
		Ghostable probe = Scenes.Ghost("Probe", "probe", null), bone = Scenes.Ghost("Bone", "bone", probe.transform);
		bone.isBone = true;
		probe.isSkinned = true;
		probe.bones = new[] { bone };
		probe.boneCount = 1;
		probe.skinnedMeshRender = probe.gameObject.AddComponent<SkinnedMeshRenderer>();
		probe.skinnedMeshRender.bones = new[] { bone.transform };
		string saved = null, finished = null;
		tool.OnSaved += n => saved = n;
		tool.OnFinished += n => finished = n;
		Engine.Frame();

		tool.startRecording(probe, "probe");
		// At 60 frames a second the 66 frames last 1.1 s: x ends at 6.6, the bone's local y at
		// 0.66, and the renderer is on only for frames 1 to 29.
		for (int i = 1; i <= 66; i++)
		{
			// 6 units a second along x, the bone rising 0.6 a second; hidden after half a second.
			probe.transform.position = new Vector3(i * 0.1f, 0f, 0f);
			bone.transform.localPosition = new Vector3(0f, i * 0.01f, 0f);
			probe.meshRender.enabled = i < 30;
			Engine.Frame();
		}
		tool.stopRecording("probe");
		// The first two sample times are 0.22 s apart, and six such samples cover the 1.1 s, so
		// recording keeps far fewer samples than frames.
		float[] keys = GhostDataHandler.SaveCache["probe"].recordCollection[0].ghostMovements.Keys.ToArray();
		Assert.Equal(6, keys.Length);
		Assert.Equal(0.22f, keys[1] - keys[0], 3);
		// The save is checked only after three more frames, and OnSaved must report the name
		// passed here.
		tool.saveRecordingFromCache("probe", false, "probe");
		Engine.Frames(3);
		Assert.Equal("probe", saved);
		Assert.True(File.Exists(Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays/probe.ghost"));

		string id = tool.loadReplay("probe");
		// The root is first and the bone second, as recorded. Six samples leave 5 gaps; each 0.22
		// s gap becomes 11 steps of 0.02 s, and the last sample adds one, giving 5 × 11 + 1 = 56.
		GhostReplayStruct root = Replay(id).replayCollection[0], boneGhost = Replay(id).replayCollection[1];
		// The loader fills 10 frames in between each two samples, 0.02 s apart.
		Assert.Equal(5 * 11 + 1, root.ghostMovements.Count);
		// A loaded ghost stays inactive until startReplaying activates it.
		Assert.False(root.ghostObject.activeSelf);
		tool.startReplaying(id);
		Assert.True(root.ghostObject.activeSelf);
		// After 30 frames (0.5 s) the ghost should be near x 3 and the bone near world y 0.3
		// (probe at y 0 plus 0.6 × 0.5), and still visible because hiding began at frame 30.
		Engine.Frames(30);
		Assert.Equal(3f, root.ghostObject.transform.position.x, 0.2f);
		Assert.Equal(0.3f, boneGhost.ghostObject.transform.position.y, 0.05f);
		Assert.True(root.ghostObject.GetComponent<Renderer>().enabled);
		// Another 30 frames reach 1 s: x near 6 and the renderer off, matching the recorded hide.
		Engine.Frames(30);
		Assert.Equal(6f, root.ghostObject.transform.position.x, 0.2f);
		Assert.False(root.ghostObject.GetComponent<Renderer>().enabled);

		// By the next frame OnFinished carries the replay ID and the ghost is destroyed; the ==
		// null check uses Unity's overloaded comparison, which is true for a destroyed object
		// although the C# reference remains.
		tool.stopReplaying(id);
		Engine.Frame();
		Assert.Equal(id, finished);
		Assert.False(tool.isReplaying(id));
		Assert.True(root.ghostObject == null);
		Game.NoErrors();
	}

	/// <summary>
	/// A rendererless object with no materials is recorded ahead of the skinned probe; after
	/// loading, the second ghost in the collection must be the first child of the first ghost.
	/// </summary>
	[Fact]
	public void ReplayWithAnUnrenderedObjectBeforeASkinnedOneLoadsItsBones()
	{
		GhostTool tool = Level("MP_Level_1", RuntimePlatform.Android);
		Ghostable data = Build.Obj("Data").AddComponent<Ghostable>(), probe = Scenes.Ghost("Probe", "probe", null), bone = Scenes.Ghost("Bone", "bone", probe.transform);
		data.id = "carrier";
		data.materialsPath = new string[0];
		bone.isBone = probe.isSkinned = true;
		probe.bones = new[] { bone };
		probe.boneCount = 1;
		probe.skinnedMeshRender = probe.gameObject.AddComponent<SkinnedMeshRenderer>();
		probe.skinnedMeshRender.bones = new[] { bone.transform };
		Engine.Frame();
		tool.startRecording(new[] { data, probe }, "probe");
		Engine.Frames(30);
		tool.stopRecording("probe");
		tool.saveRecordingFromCache("probe", false, "probe");
		Engine.Frames(5);

		GhostReplayContainer replay = Replay(tool.loadReplay("probe"));
		Assert.Equal(replay.replayCollection[0].ghostObject.transform.GetChild(0).gameObject, replay.replayCollection[1].ghostObject);
		Game.NoErrors();
	}

	[Fact]
	public void ReplayFolderCopiesDeletesAndRefusesNamesOutsideIt()
	{
		GhostTool tool = Level("MP_Level_2");
		// shareReplay returns the file's bytes unchanged, and receiveReplay writes them under the
		// new name.
		byte[] bytes = tool.shareReplay("Level_1_1");
		Assert.Equal(File.ReadAllBytes(Folder + "Level_1_1.ghost"), bytes);
		tool.receiveReplay("Copy", bytes);
		Assert.Equal(bytes, File.ReadAllBytes(Folder + "Copy.ghost"));
		// Existence goes by file name, while the loaded container takes its name from the file's
		// content: these bytes are Level_1_1's, and the last test shows a saved file begins with
		// its name.
		Assert.True(tool.isReplayExisting("Copy"));
		// A received replay loads by the name it was received under.
		Assert.Equal("Level_1_1", Replay(tool.loadReplay("Copy")).name);
		tool.deleteSavedReplay("Copy");
		Assert.False(File.Exists(Folder + "Copy.ghost"));
		Assert.False(tool.isReplayExisting("Copy"));
		Assert.Null(tool.shareReplay("Copy"));

		// Folder lies three directories below streamingAssetsPath, so "../../../Outside" resolved
		// from Folder is exactly the Outside.ghost in file.
		string outside = "../../../Outside", file = Application.streamingAssetsPath + "/Outside.ghost";
		tool.receiveReplay(outside, bytes);
		Assert.False(File.Exists(file));
		// The file is written directly so that the existence, share and delete calls face a real
		// file at the escaped path and must still leave it alone.
		File.WriteAllBytes(file, bytes);
		Assert.False(tool.isReplayExisting(outside));
		Assert.Null(tool.shareReplay(outside));
		tool.deleteSavedReplay(outside);
		Assert.True(File.Exists(file));
		Game.NoErrors();
	}

	/// <summary>
	/// Level_2_9 has no file in either replay folder; asking for it must log that, add no replay
	/// and raise no stream-completion event.
	/// </summary>
	[Fact]
	public void MissingReplayFileIsAnnouncedToNoOne()
	{
		Level("MP_Level_2");
		Engine.Seconds(1f);
		string streamed = "";
		StreamFileReader.OnCompletedFileStream += n => streamed += n;
		int replays = GhostReplayHandler.recordedObjects.Count;
		RecordingManager.instance.LoadReplaying("Level_2_9");
		Engine.Seconds(1f);
		Assert.Equal("", streamed);
		Assert.Equal(replays, GhostReplayHandler.recordedObjects.Count);
		Assert.Contains("Replay file Level_2_9 is in neither folder", Game.Log);
		Game.NoErrors();
	}

	[Fact]
	public void OpponentFileIsNamedAfterLevelAndNumber()
	{
		// Each call starts fresh, adds a RecordingManager with the given flags when Track12 loads,
		// and returns RecordingManager.instance; the level part 12 of each name matches that
		// scene.
		Func<bool, bool, int, RecordingManager> manager = (testing, recording, number) =>
		{
			Game.Fresh();
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
			{
				RecordingManager built = Build.Obj("RecordingManager").AddComponent<RecordingManager>();
				built.TestingReplay = built.showOpponentReplay = testing;
				built.isOpponentRecording = recording;
				built.opponentReplayFileNum = number;
				built.opponentRecordingNum = number;
			};
			Application.LoadLevel("Track12");
			Engine.Frame();
			return RecordingManager.instance;
		};
		// With testing on, the name keeps the raw file number, while prevOpponentNum folds it as
		// (n − 1) % 3 + 1: 4 gives 1 and 6 gives 3.
		Assert.Equal("Level_12_4", manager(true, false, 4).opponentFileName);
		Assert.Equal(1, RecordingManager.prevOpponentNum);
		Assert.Equal("Level_12_6", manager(true, false, 6).opponentFileName);
		Assert.Equal(3, RecordingManager.prevOpponentNum);
		// With only recording on, the name uses opponentRecordingNum, here 2.
		Assert.Equal("Level_12_2", manager(false, true, 2).opponentFileName);
		// Only playing: a random opponent 1..9, its file folded into 1..3.
		string name = manager(false, false, 1).opponentFileName;
		// For example, opponent 7 folds to (7 − 1) % 3 + 1 = 1, giving Level_12_1.
		int opponent = RecordingManager.actualOpponentNum;
		Assert.InRange(opponent, 1, 9);
		Assert.Equal("Level_12_" + ((opponent - 1) % 3 + 1), name);
	}

	[Fact]
	public void ShownOpponentWithoutTestingRacesItsNumberedFile()
	{
		Game.Fresh();
		// Copies of Level_2_1 as _2 and _3 give every folded number 1..3 a file; File.Copy without
		// the overwrite argument throws if a copy already exists.
		for (int n = 2; n <= 3; n++) File.Copy(Folder + "Level_2_1.ghost", Folder + "Level_2_" + n + ".ghost");
		// TestingReplay is switched off as MPEssentials loads, so the opponent file is chosen by
		// prevOpponentNum.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "MPEssentials") Game.Find<RecordingManager>().TestingReplay = false; };
		Application.LoadLevel("MP_Level_2");
		Game.Run("wait 1");
		Assert.Equal("Level_2_" + RecordingManager.prevOpponentNum, RecordingManager.instance.opponentFileName);
		Assert.True(Replay(RecordingManager.instance.opponentUniqId).replay);
		Game.NoErrors();
	}

	[Fact]
	public void OpponentRacesItsGhostAndBothRunsReplay()
	{
		Game.Start();
		// 0 opens level 2 in the challenge select; the menu tests show open levels seeded as 0 and
		// locked ones as -1.
		PlayerPrefs.SetInt("MP_Level_2", 0);
		string streamed = "";
		StreamFileReader.OnCompletedFileStream += n => streamed += n;
		Game.Run("click PlayChallenge", "wait 1", "click Level2", "wait 1", "click Select", "wait 1");
		RecordingManager recording = RecordingManager.instance;
		string opponentId = recording.opponentUniqId;
		Assert.Equal("Level_2_1", streamed);
		Assert.Equal("Level_2_1", Replay(opponentId).name);
		// The opponent's replay is loaded but not running right after the level starts; two
		// seconds later it runs and the player's run is tracked as playerFile.
		Assert.False(Replay(opponentId).replay);
		Game.Run("wait 2");
		Assert.True(Replay(opponentId).replay);
		Assert.Contains("playerFile", GhostRecordHandler.trackedObjects.Select(c => c.name));

		Game.Run("touch Ground", "press Right", "wait 5");
		Transform ghost = Ghost(opponentId), opponent = ReplayManager.instance.opponentVehicles[0].transform;
		Assert.True(ghost.position.x > 20f);
		Assert.Equal(ghost.position.x, opponent.position.x, 3f);
		// Each bar spans its run: the level's length for the player, the ghost's last x for the opponent.
		Assert.Equal(BikeController.instance.body.transform.position.x * 380f / 100f, Game.Named("PlayerDot").transform.localPosition.x, 1f);
		Assert.Equal(ghost.localPosition.x * 380f / GhostRecordStruct.oppDistCoveredAfterReplaying, Game.Named("OpponentDot").transform.localPosition.x, 1f);
		// Reaching the finish saves the player's run as playerFile.ghost and logs it.
		Game.Run("release Right", "touch FinishLine", "wait 1");
		Assert.True(File.Exists(Folder + "playerFile.ghost"));
		Assert.Contains("playerFile is saved", Game.Log);

		// Watching the replay drops the raced opponent replay and loads new ones for both runs;
		// the replay bike follows its ghost within 0.01, the opponent within 3.
		Game.Run("click WatchReplay", "wait 3");
		Assert.Null(Replay(opponentId));
		Assert.True(Replay(recording.opponentUniqId).replay && Replay(recording.playerUniqId).replay);
		Transform playerGhost = Ghost(recording.playerUniqId), replayBike = ReplayManager.instance.playerVehicles[0].transform;
		Assert.True(playerGhost.position.x > 20f);
		Assert.Equal(playerGhost.position.x, replayBike.position.x, 0.01f);
		Assert.Equal(Ghost(recording.opponentUniqId).position.x, opponent.position.x, 3f);
		// Cancelling removes both replays within one frame and parks both vehicles at x −500.
		Game.Run("click CancelReplay", "frames 1");
		Assert.Null(Replay(recording.opponentUniqId) ?? Replay(recording.playerUniqId));
		Assert.Equal(-500f, replayBike.position.x);
		Assert.Equal(-500f, opponent.position.x);
		Game.NoErrors();
	}

	/// <summary>
	/// On level 1 the opponent's ghost and its rider's RIDING animation stay stopped while the help
	/// screen is up; HelpOk starts both, along with tracking of the player's run.
	/// </summary>
	[Fact]
	public void FirstLevelGhostWaitsForTheHelpScreen()
	{
		Game.Start();
		Game.Run("click PlayChallenge", "wait 1", "click Level1", "wait 1", "click Select", "wait 4");
		string id = RecordingManager.instance.opponentUniqId;
		OpponentAnimationHandler rider = ReplayManager.instance.opponentVehicles[0].opponentAnimChar;
		Assert.False(Replay(id).replay);
		Assert.Equal(0f, rider.anim["RIDING"].speed);
		Game.Run("click HelpOk", "wait 4");
		Assert.True(Replay(id).replay);
		Assert.Contains("playerFile", GhostRecordHandler.trackedObjects.Select(c => c.name));
		Assert.True(Ghost(id).position.x > 10f);
		Assert.Equal(1f, rider.anim["RIDING"].speed);
		Game.NoErrors();
	}

	[Fact]
	public void FirstLevelWithoutItsGhostFileClosesTheHelpScreen()
	{
		// Without Level_1_1.ghost no opponent replay is created, and dismissing the help screen
		// must still raise no errors.
		Game.Fresh();
		File.Delete(Folder + "Level_1_1.ghost");
		Application.LoadLevel("MP_Level_1");
		Game.Run("wait 1", "click HelpOk", "wait 1");
		Assert.Null(RecordingManager.instance.opponentUniqId);
		Game.NoErrors();
	}

	[Fact]
	public void DeathPausesCheckpointResumesRestartAndLeavingStopTheGhost()
	{
		GhostTool tool = Level("MP_Level_2");
		string finished = "";
		tool.OnFinished += n => finished += n;
		// The death after touching World pauses the ghost, which keeps its x through the next
		// second; after 0.5 s of a checkpoint restart it must lie 1 to 15 units past the paused x.
		Game.Run("wait 3", "touch World", "wait 1.5");
		string id = RecordingManager.instance.opponentUniqId;
		float paused = Ghost(id).position.x;
		Assert.False(Replay(id).replay);
		Game.Run("wait 1");
		Assert.Equal(paused, Ghost(id).position.x);
		// Resumed where it was paused, not where it would be had it run on.
		Game.Run("click CheckPointRestart", "wait 0.5");
		Assert.True(Replay(id).replay);
		Assert.InRange(Ghost(id).position.x, paused + 1f, paused + 15f);

		// Restart finishes the replay at once; the reload brings a new opponent ID and tool, so
		// the handler is attached again through GhostTool.instance, and leaving to the menu must
		// finish that ID too.
		Game.Run("click Pause", "click Restart");
		Assert.Equal(id, finished);
		Assert.False(tool.isReplaying(id));
		Game.Run("wait 1");
		id = RecordingManager.instance.opponentUniqId;
		finished = "";
		GhostTool.instance.OnFinished += n => finished += n;
		Game.Run("click Pause", "click Menu");
		Assert.Equal(id, finished);
		Game.NoErrors();
	}

	[Fact]
	public void OpponentCrashesAndRecoversWhereItsGhostDid()
	{
		// The player's run with a crash and a checkpoint restart, saved as level 3's opponent.
		GhostTool tool = Level("MP_Level_2");
		// The run is recorded from RecordingManager.targets after the player starts driving, and
		// saving with true overwrites the shipped Level_3_1.ghost with this crash run.
		Game.Run("touch Ground", "press Right");
		tool.startRecording(RecordingManager.instance.targets, "crash");
		Game.Run("wait 1", "touch World", "wait 1.5", "click CheckPointRestart", "wait 1");
		tool.stopRecording("crash");
		byte[] shipped = File.ReadAllBytes(Folder + "Level_3_1.ghost");
		tool.saveRecordingFromCache("crash", true, "Level_3_1");
		Assert.NotEqual(shipped, File.ReadAllBytes(Folder + "Level_3_1.ghost"));

		Application.LoadLevel("MP_Level_3");
		Game.Run("wait 2");
		// When level 3 replays it, the opponent's first child, the rider, hides while a ragdoll
		// stands in near the vehicle's x; after the recorded restart the rider returns and the
		// ragdoll is destroyed, which only Unity's == null sees as null.
		OpponentVehicle opponent = ReplayManager.instance.opponentVehicles[0];
		GameObject rider = opponent.transform.GetChild(0).gameObject;
		Assert.True(rider.activeSelf);
		Assert.Null(opponent.ragdoll);
		Game.Run("wait 0.8");
		Assert.False(rider.activeSelf);
		Assert.Equal(opponent.transform.position.x, opponent.ragdoll.transform.position.x, 0.5f);
		Game.Run("wait 1");
		Assert.True(rider.activeSelf);
		Assert.True(opponent.ragdoll == null);
		Game.NoErrors();
	}

	[Fact]
	public void OpponentRecordingSavesANewOpponentFile()
	{
		// recordOpponent is static, so the finally block resets it for later tests even when an
		// assertion fails.
		Scenes.recordOpponent = true;
		try
		{
			Level("MP_Level_2");
			byte[] shipped = File.ReadAllBytes(Folder + "Level_2_1.ghost");
			Game.Run("touch Ground", "press Right", "wait 5.5", "touch FinishLine", "wait 1");
			Assert.Contains("Level_2_1 is saved", Game.Log);
			byte[] recorded = File.ReadAllBytes(Folder + "Level_2_1.ghost");
			Assert.NotEqual(shipped, recorded);
			// A saved file starts with its replay name as a length-prefixed string that
			// BinaryReader.ReadString reads back.
			Assert.Equal("Level_2_1", new BinaryReader(new MemoryStream(recorded)).ReadString());
			Game.NoErrors();
		}
		finally
		{
			Scenes.recordOpponent = false;
		}
	}
}
