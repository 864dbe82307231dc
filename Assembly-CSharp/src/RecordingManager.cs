/*
 * Coordinates ghost recording and replay for one level through GhostTool. Awake picks the opponent
 * file name from the digits in the scene name and the mode flags. Start subscribes to game-flow
 * events and streams that file, and LoadFile, called when streaming completes, loads it and starts
 * the opponent replay. Each replay starts, pauses, then resumes after pausedReplay_DelayForResume.
 * The game-flow handlers stop and save the player's run (or, in opponent-recording mode, the
 * opponent's run) and stop replays, and ShowPlayerReplay plays both ghosts together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RecordingManager : MonoBehaviour
{
	/// <summary>
	/// Passed to GhostTool on each StartRecording; RecordHelper fills it by index.
	/// </summary>
	public Ghostable[] targets;
	/// <summary>
	/// Ids returned by GhostTool.loadReplay in LoadFile; each stays null until its file has loaded.
	/// </summary>
	private string _opponentUniqId;
	private string _playerUniqId;
	/// <summary>
	/// Built in Awake as Level_&lt;level&gt;_&lt;n&gt;; LoadFile compares against it to tell the
	/// opponent file from the player file.
	/// </summary>
	private string _opponentFileName;
	public static RecordingManager instance;
	private string _playerFileName = "playerFile";
	[HideInInspector]
	public int selectedLevel;
	[HideInInspector]
	public float opponentsFinishedTime;
	[HideInInspector]
	public float playerFinishedTime;
	/// <summary>
	/// Suffix of the file written when recording an opponent outside TestingReplay.
	/// </summary>
	public int opponentRecordingNum = 1;
	/// <summary>
	/// When true, this session records an opponent ghost under opponentFileName instead of the
	/// player's run.
	/// </summary>
	public bool isOpponentRecording;
	[HideInInspector]
	public int maximumRecords = 3; //total opponent record for a track
	public bool showOpponentReplay;
	/// <summary>
	/// File number used in TestingReplay for both the opponent number and the file suffix.
	/// </summary>
	public int opponentReplayFileNum = 1;
	public bool TestingReplay;
	
	/// <summary>
	/// Static, so the value persists across scene loads; Awake or On_Game_Restarted_AfterPause sets
	/// it.
	/// </summary>
	public static int actualOpponentNum;	//1,2,3
	public static int prevOpponentNum;	//1,2,3
	public int[,] OpponentsOrder;
	private int challengeWith;

	public event PlayerReplayFinishedEH OnPlayerReplayFinished;
	public event PlayerReplayStartEH OnPlayerReplayStarted;
	public event CancelReplayEH OnCancelReplay;

	public delegate void PlayerReplayFinishedEH ();
	public delegate void PlayerReplayStartEH ();
	public delegate void CancelReplayEH ();
	[HideInInspector]
	public bool isPlayerReplaying;
	public static int[] oppOrderOfCurrentLvl;
	private int MAX_OPPONENT_PREFAB;
	/// <summary>
	/// Seconds a new replay stays paused before it resumes. Awake sets it to 0.5, and the first
	/// start or resume sets it to 0, so only the scene's first replay waits.
	/// </summary>
	private float pausedReplay_DelayForResume;
	private bool isPaused;

	void Awake()
	{
		pausedReplay_DelayForResume = 0.5f;	//0.5sec
		instance = this;
		isPlayerReplaying = false;
		
		_opponentFileName = "Level";
		
		// Mobile builds override the Inspector flags: they play opponent file 1 in testing mode
		// and never record.
		if(Application.isMobilePlatform)
		{
			this.showOpponentReplay = true;	
			this.isOpponentRecording = false;
			this.TestingReplay = true;
			this.opponentReplayFileNum = 1;
		}

		maximumRecords = 3;
		
		MAX_OPPONENT_PREFAB = 9;
		OpponentsOrder = new int[,]{{3,2,1},
									{3,2,1},
									{1,3,2},
			  						{3,2,1},
			  						{2,3,1},
			  						{3,1,2},
									{2,3,1},
									{1,3,2},
									{1,3,2},
									{1,3,2},
									
									{3,2,1},
									{3,1,2},
									{1,3,2},
									{2,1,3},
									{3,2,1},
									{3,2,1},
									
									{2,1,3},
									{1,3,2},
									{2,3,1},
								 	{1,2,3},
									{3,1,2},
									{1,2,3},
									{2,1,3},
									{2,1,3},
									{1,3,2},
									{2,1,3},
									
									{2,1,3},
									{2,1,3},
									{1,3,2},
									{3,2,1},
									};
		
		oppOrderOfCurrentLvl = new int[3];
		
		_opponentFileName = "Level";
		// The level number is all the digits of the scene name joined, so "Level12" gives 12 and
		// "A1B2" gives 12; a name with no digits gives 0.
		string levelNameLoaded = Application.loadedLevelName;
        string num = string.Empty;
        int currentLevelNumber = 0;

        for (int i = 0; i < levelNameLoaded.Length; i++)
        {
            if (char.IsDigit(levelNameLoaded[i]))
                  num += levelNameLoaded[i];
        }
        if ((num).Length > 0)
            currentLevelNumber = int.Parse(num);
        
		selectedLevel = currentLevelNumber;
		
		
		// Play-only mode draws an opponent from 1 to 9, since Range excludes its int upper bound.
		// Recording without testing names the file with opponentRecordingNum.
		if (!isOpponentRecording && !TestingReplay)
        {
            //generate a random number, which will become opponentNum to be playback
            actualOpponentNum = UnityEngine.Random.Range(1, MAX_OPPONENT_PREFAB + 1);
        }
		else if(!TestingReplay) 
		{
			_opponentFileName = _opponentFileName + "_" + selectedLevel + "_" + opponentRecordingNum;
		}
		
		// Testing mode takes both the opponent number and the file suffix from
		// opponentReplayFileNum.
		if (TestingReplay)
        {
            actualOpponentNum = opponentReplayFileNum;
            _opponentFileName = _opponentFileName + "_" + selectedLevel + "_" + opponentReplayFileNum;
        }
		
		//same for both recording / playback with testing
		prevOpponentNum = (actualOpponentNum % maximumRecords != 0) ? (actualOpponentNum % maximumRecords) : maximumRecords;
        print("prevOpponentNum " + prevOpponentNum);
		
		// Only play mode uses the folded number; level 5 with opponent 7 loads Level_5_1.
		if (!isOpponentRecording && !TestingReplay) //when only playing
			_opponentFileName = _opponentFileName + "_" + selectedLevel + "_" + prevOpponentNum;
		
		print("_opponentFileName " + _opponentFileName);
        
	}

	/// <summary>
	/// Handler for StreamFileReader.OnCompletedFileStream. It loads the streamed file into
	/// GhostTool and stores the returned id in the opponent or player slot by comparing the name
	/// with opponentFileName.
	/// </summary>
	private void LoadFile(String _name) 
	{
		print("_name " + _name);
		
		if (_name == this.opponentFileName){
			_opponentUniqId = GhostTool.instance.loadReplay(_name);
			print("***OppId " + _opponentUniqId);
		}
		else
			_playerUniqId = GhostTool.instance.loadReplay(_name);

		// Both branches start the opponent replay by its stored id.
		StartReplaying(_opponentUniqId);

		// Takes the first loaded replay not named after the player file as the opponent's; if
		// there is none, the finish time keeps its earlier value.
		GhostReplayContainer opponentReplay  = GhostReplayHandler.recordedObjects.Where(p => p.name != this.playerFileName).FirstOrDefault();
		
		if (opponentReplay != null)
			opponentsFinishedTime = opponentReplay.finishedTime;

		//Delete the file after loading which is copied from "Assets/StreamingAssets/Replay/Level1" to "Application.persistentDataPath"
		StreamFileReader.instance.DeleteAllFiles();
	}
	
	void Start () 
	{
		// LoadFile is subscribed before LoadReplaying below, so the completed stream is handled.
		// OnDestroy removes every subscription made here.
		StreamFileReader.OnCompletedFileStream += LoadFile;
		GhostTool.instance.OnSaved += GhostTool_instance_OnSaved;
		
		GamePlayUIManager.OnRestartGame += On_Game_Restarted;
		GamePlayUIManager.OnRestartGameAfterPause += On_Game_Restarted_AfterPause;
		GamePlayUIManager.OnLevelCompleted += On_Level_Completed;
		GamePlayUIManager.OnLoadedFirstScene += On_Loaded_FirstScene;
		GamePlayUIManager.OnLoadedNextLevel += On_Loaded_NextLevel;
		GamePlayUIManager.OnPlayerDead += On_Player_Dead;
		GamePlayUIManager.OnRestartFromCheckPoint += On_Restart_FromCheckPoint;
		GamePlayUIManager.OnDeactiveHelpScreen += HelpScreenDeactived;
		LoadingBar.OnLoadingCompleted += On_Loading_Completed;

        SaveOpponentsFinishedTimes();
		
		// In play mode with the opponent shown, this only starts streaming, and LoadFile carries
		// on when the file arrives.
		if(!isOpponentRecording && showOpponentReplay)
		{
			print("filename " + _opponentFileName);
			LoadReplaying(_opponentFileName);
		}
		if(isOpponentRecording)
			StartPlayerRecording();	//when isOppRec happening, player recording must be happening
	}

	/// <summary>
	/// Waits 8 s, stops the opponent recording, waits 2 s, then saves it under the same name
	/// through SaveRecording's own 0.2 s delay.
	/// </summary>
	IEnumerator SaveAfterDelay()
	{
		yield return new WaitForSeconds(8);

		StopRecording(_opponentFileName);
		yield return new WaitForSeconds(2f);
		SaveRecording(_opponentFileName, false, _opponentFileName);
	}
	void Update () 
	{
    }

	public string playerUniqId
	{
		get{return _playerUniqId;}
	}

	public string opponentFileName
	{
		get{return _opponentFileName;}
	}

	public string playerFileName
	{
		get{return _playerFileName;}
	}

	public string opponentUniqId
	{
		get{return _opponentUniqId;}
	}

	private void SaveOpponentsFinishedTimes()
    {
    }

	private void GhostTool_instance_OnSaved(string name)
	{
		Debug.Log(name + " is saved");
	}

	public void StartRecording(string _name)
	{
		// A later start of the same name replaces the earlier recording, as only one is stopped.
		GhostRecordHandler.trackedObjects.RemoveAll(p => p.name == _name);
		GhostTool.instance.startRecording(targets, _name);

		Debug.Log(_name + " is STARTED RECORDING " + Time.time);

        // An empty targets array only logs a warning; the recording has already started.
        if (targets.Length <= 0)
        {
            Debug.LogWarning("There is none Ghostable to record please assign it");
        }

	}

	public void StopRecording(string _name)
	{
		GhostTool.instance.stopRecording(_name);
	}

	/// <summary>
	/// Returns at once; GhostTool.saveRecordingFromCache runs 0.2 s later and stores the cached
	/// recording called _name under _saveName.
	/// </summary>
	public void SaveRecording(string _name, bool blocking, string _saveName)
	{
		StartCoroutine(SaveRecordingAfterDelay(_name,blocking,_saveName));
	}

	/// <summary>
	/// This only starts streaming; LoadFile loads the file when OnCompletedFileStream fires.
	/// </summary>
	public void LoadReplaying(string _name)
	{
		StartCoroutine(StreamFileReader.instance.ReadInfo(_name));
	}

	#region REPLAY

	public void StartReplaying(string _id)
	{
		print("RpId " + _id);
		StartCoroutine(StartReplayingAfterDelay(_id));
	}
	public void PauseReplaying(string _id)
	{
		print("**Paused");
		GhostTool.instance.pauseReplaying(_id);
	}
	public void StopReplaying(string _id)
	{
		GhostTool.instance.stopReplaying(_id);
	}

	public void ResumeReplaying(string _id)
	{
		StartCoroutine(ResumeReplayingAfterDelay(_id));
	}

	#endregion

	IEnumerator SaveRecordingAfterDelay(string _name, bool blocking, string _saveName)
	{
		yield return new WaitForSeconds(0.2f);
		GhostTool.instance.saveRecordingFromCache(_name, blocking, _saveName);
	}
	
	/// <summary>
	/// Starts the replay, then pauses it after pausedReplay_DelayForResume. Level 1 and arrivals
	/// from the area scene stay paused until HelpScreenDeactived or On_Loading_Completed resumes
	/// them; other levels resume here.
	/// </summary>
	IEnumerator StartReplayingAfterDelay(string _id)
	{
		Debug.Log("******_id " + _id);
		yield return new WaitForSeconds(0.01f);
		GhostTool.instance.startReplaying(_id);Debug.Log("**start ");
		yield return new WaitForSeconds(pausedReplay_DelayForResume);
		PauseReplaying(_id);Debug.Log("**PauseReplaying ");
		// Zeroed after first use: the first start waits 0.5 s, and the resume that follows waits
		// only 0.01 s.
		pausedReplay_DelayForResume = 0;

		if (selectedLevel != 1  && !ScrollLevel.isComingFromAreaScene)
		{
			StartCoroutine(ResumeReplayingAfterDelay(_id));
		}
	}

	IEnumerator ResumeReplayingAfterDelay(string _id)
	{
		print("********** ResumeREpla");
		yield return new WaitForSeconds(pausedReplay_DelayForResume + 0.01f);

		print(GhostTool.instance.isReplaying(_id));
		// Resumes only if a container with this id exists and its replay flag is false; otherwise
		// it logs a warning.
		GhostReplayContainer _replay = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
		if(_replay != null && !_replay.replay)
		{
		GhostTool.instance.resumeReplaying(_id);
		}
		else
		{
			Debug.LogWarning("PausedReplayDelayProblem_");
		}
		
		//on android pauseDelay is 0.5sec so next resume also must be pause since scene is not loaded yet
		pausedReplay_DelayForResume = 0f;
	}

	/// <summary>
	/// Checks GamePlayUIManager.selectedLevel, not this class's scene-derived selectedLevel. In
	/// opponent mode on a level other than 1, StartRecording(opponentFileName) runs twice, and its
	/// RemoveAll keeps one tracked recording.
	/// </summary>
	public void StartPlayerRecording()
	{
		if(!ScrollLevel.isComingFromAreaScene && GamePlayUIManager.selectedLevel != 1)
		{
			if (!isOpponentRecording)
				StartRecording(playerFileName);
			else
				StartRecording(opponentFileName);
		}
		
		if(isOpponentRecording)
			StartRecording(opponentFileName);
	}

	/// <summary>
	/// Level 1 resumes the opponent and starts player recording here, when the help screen closes,
	/// rather than in On_Loading_Completed.
	/// </summary>
	public void HelpScreenDeactived()
	{
		if (!isOpponentRecording)
		{
			if(selectedLevel ==  1)
			{
				print("id -- " + opponentUniqId);
                ResumeReplaying(opponentUniqId);
				StartRecording(playerFileName);
			}
		}
		else
			StartRecording(opponentFileName);
	}

	/// <summary>
	/// On levels other than 1, the opponent resumes and recording starts once loading completes.
	/// </summary>
	public void On_Loading_Completed()
	{
		if (!isOpponentRecording )
		{
			if(selectedLevel != 1)
			{
				ResumeReplaying(opponentUniqId);
				StartRecording(playerFileName);
			}
		}
		
		else if(isOpponentRecording && (selectedLevel != 1 ))
			StartRecording(opponentFileName);
	}

	/// <summary>
	/// Pauses the opponent ghost while the player is dead; RestartFromCheckPoint resumes it.
	/// </summary>
	void On_Player_Dead()
	{
		if(!isOpponentRecording && GhostTool.instance.isReplaying(opponentUniqId))
		{
			PauseReplaying(opponentUniqId);
		}
		
		StartCoroutine(PauseReplayingAfterDelay());
	}
	
	IEnumerator PauseReplayingAfterDelay()
	{
		yield return new WaitForSeconds(pausedReplay_DelayForResume);
	}
	
	private void On_Restart_FromCheckPoint()
	{
		StartCoroutine(RestartFromCheckPoint());
	}
	
	/// <summary>
	/// Waits 0.2 s before resuming, and ResumeReplayingAfterDelay adds 0.01 s once the first-use
	/// delay is spent.
	/// </summary>
	IEnumerator RestartFromCheckPoint()
	{
		yield return new WaitForSeconds(0.2f);

		if(!isOpponentRecording && GhostTool.instance.isReplaying(opponentUniqId))
		{
			ResumeReplaying(opponentUniqId);
		}
	}

	/// <summary>
	/// Stops and saves the run this session records, using the same name as both the recording name
	/// and the save name.
	/// </summary>
	public void On_Level_Completed()
	{
		if (!isOpponentRecording)
		{
			StopRecording(playerFileName);
			SaveRecording(playerFileName, false, playerFileName);
		}
		else
		{
			StopRecording(opponentFileName);
			SaveRecording(opponentFileName, false, opponentFileName);
		}
	}

	public void PlayerReplayStarted()
	{
		if (OnPlayerReplayStarted != null)
			OnPlayerReplayStarted();
	}

	public void PlrReplayFinished()
	{
		if (OnPlayerReplayFinished != null)
			OnPlayerReplayFinished();
	}
	
	/// <summary>
	/// Stops both ghosts and streams their files again; each LoadFile fills an id and starts the
	/// opponent. It then hides two layers from the main camera and restarts both ids after 0.5 s.
	/// </summary>
	public void ShowPlayerReplay()
	{
 		isPlayerReplaying = true;
		
		PlayerReplayStarted();

		if(GhostTool.instance.isReplaying(_opponentUniqId))
			StopReplaying(_opponentUniqId);

		if(GhostTool.instance.isReplaying(_playerUniqId))
			StopReplaying(_playerUniqId);
		
		if (isOpponentRecording || showOpponentReplay)
			LoadReplaying(_opponentFileName);

		if (!isOpponentRecording)
			LoadReplaying(_playerFileName);
		
		//dont render the following layers
		int bitmask = 1 << 9 | (1 << 13);
		bitmask = ~bitmask;
		Camera.main.cullingMask = bitmask;
		
		StartCoroutine(showPlayerReplayAfterDelay());
	}
	
	/// <summary>
	/// Starts both ids, pauses them, and resumes them after pausedReplay_DelayForResume, as
	/// StartReplayingAfterDelay does; each step skips a null id.
	/// </summary>
	IEnumerator showPlayerReplayAfterDelay()
	{
		yield return new WaitForSeconds(0.5f);
		
		if(_playerUniqId != null)
			GhostTool.instance.startReplaying(_playerUniqId);
		if(_opponentUniqId != null)
			GhostTool.instance.startReplaying(_opponentUniqId);
		
		if(_opponentUniqId != null)
			PauseReplaying(_opponentUniqId);
		if(_playerUniqId != null)
			PauseReplaying(_playerUniqId);

		yield return new WaitForSeconds(pausedReplay_DelayForResume);
		
		if(_playerUniqId != null)
			GhostTool.instance.resumeReplaying(_playerUniqId);
		if(_opponentUniqId != null)
			GhostTool.instance.resumeReplaying(_opponentUniqId);
	}

	/// <summary>
	/// Notifies listeners first, then stops each ghost that is still replaying.
	/// </summary>
	public void CancelPlayerReplay()
	{
		if (OnCancelReplay != null)
			OnCancelReplay();

		if(GhostTool.instance.isReplaying(opponentUniqId))
			StopReplaying(opponentUniqId);

		if(GhostTool.instance.isReplaying(playerUniqId))
			StopReplaying(playerUniqId);
	}

	/// <summary>
	/// Play mode stops the opponent replay and the player recording; opponent mode only stops the
	/// opponent recording. Nothing is saved.
	/// </summary>
	public void On_Game_Restarted()
	{
		print("stoppp");
		if (!isOpponentRecording)
		{
			StopReplaying(_opponentUniqId);
			StopRecording(playerFileName);
			if(GhostTool.instance.isReplaying(playerUniqId))	//if not stopping, remnant line appears
			{
				StopReplaying(playerUniqId);
			}
		}
        else
		{
            StopRecording(_opponentFileName);
            print("StopOppfile");
		}
	}
    
	/// <summary>
	/// After the usual restart, a new opponent from 1 to maximumRecords is drawn once the level's
	/// pref reaches 3. Level 4 reads key Level_4ChallengeWith, and a missing key reads 0, so
	/// nothing is drawn.
	/// </summary>
	public void On_Game_Restarted_AfterPause()
	{
		On_Game_Restarted();
		if (PlayerPrefs.GetInt("Level_" + selectedLevel + "ChallengeWith") >= 3)
            actualOpponentNum = UnityEngine.Random.Range(1, maximumRecords + 1);
	}
	
	/// <summary>
	/// Stops recording without saving on return to the first scene; in play mode it also stops
	/// running ghosts.
	/// </summary>
	void On_Loaded_FirstScene()
	{
		if (!isOpponentRecording)
		{
			StopRecording(playerFileName);
			if(GhostTool.instance.isReplaying(opponentUniqId))	//when submenu selected directly, this will stop
			StopReplaying(opponentUniqId);
			if(GhostTool.instance.isReplaying(playerUniqId))
			StopReplaying(playerUniqId);
		}
		else
		{
			StopRecording(opponentFileName);
		}
	}

	public void On_Loaded_NextLevel()
	{
		//On_Loaded_FirstScene is not used when continuing to the next level, so stop the replays here
		if(GhostTool.instance.isReplaying(opponentUniqId))
			StopReplaying(opponentUniqId);
		if(GhostTool.instance.isReplaying(playerUniqId))
			StopReplaying(playerUniqId);
	}
	
	/// <summary>
	/// Removes each handler Start added; the GamePlayUIManager, LoadingBar and StreamFileReader
	/// events are static and would otherwise keep referencing this destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		GhostTool.instance.OnSaved -= GhostTool_instance_OnSaved;
		
		GamePlayUIManager.OnRestartGame -= On_Game_Restarted;
		GamePlayUIManager.OnRestartGameAfterPause -= On_Game_Restarted_AfterPause;
		GamePlayUIManager.OnLevelCompleted -= On_Level_Completed;
		GamePlayUIManager.OnLoadedFirstScene -= On_Loaded_FirstScene;
		GamePlayUIManager.OnLoadedNextLevel -= On_Loaded_NextLevel;
		GamePlayUIManager.OnPlayerDead -= On_Player_Dead;
		GamePlayUIManager.OnRestartFromCheckPoint -= On_Restart_FromCheckPoint;
		GamePlayUIManager.OnDeactiveHelpScreen -= HelpScreenDeactived;
		LoadingBar.OnLoadingCompleted -= On_Loading_Completed;
		StreamFileReader.OnCompletedFileStream -= LoadFile;

        // Stop the replay which was started in Start()
        if (GhostTool.instance.isReplaying(opponentUniqId))
            StopReplaying(opponentUniqId);
	}
}
