using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;

/// <summary>
/// Singleton that starts and stops recordings, saves and loads them, and drives ghost replays. The
/// most recently awakened instance wins.
/// </summary>
public class GhostTool : MonoBehaviour
{
    public static GhostTool instance;

    public static Transform ghostParent;

    GameObject oppRplyParent;
    GameObject plrRplyParent;

    int countReplay = 0;


    #region Events
    public delegate void Saved(string name);
    public delegate void Finished(string id);
    public event Saved OnSaved;
    public event Finished OnFinished;
    #endregion

    void Awake()
    {
        instance = this;
        // Requires at least one child, because GetChild(0) throws otherwise. Every replay object
        // is parented below this child.
        ghostParent = transform.GetChild(0);

        oppRplyParent = new GameObject("oppRplyParent");
        oppRplyParent.transform.SetParent(ghostParent.transform);

        plrRplyParent = new GameObject("plrRplyParent");
        plrRplyParent.transform.SetParent(ghostParent.transform);
        // Runs in Awake so the data handler is ready before any other script's Start tries to save
        // or load.
        GhostDataHandler.Init();
    }

    void Start()
    {
        // The manager may not exist in this scene. In that case, replays run without camera or
        // opponent hookup.
        if (RecordingManager.instance != null)
        {
            RecordingManager.instance.OnPlayerReplayStarted += OnPlayerReplayStarted;
        }      
    }
    #region Recording
    /// <summary>
    /// Pass an object to start continuously recording its transform
    /// </summary>
    /// <param name="_target">Any GameObject implementing Ghostable</param>
    /// <param name="_name">Any string, ideally something unique so the container can be saved later on</param>
    public void startRecording(Ghostable _target, string _name)
    {
        // cannot record a bone - parent skinnedmesh object will handle this
        if (!_target.isBone)
        {
            // generate a new record container if skinnedmesh
            if (_target.isSkinned)
            {
                // create a new ghostable array containing the skinned mesh + bones of this one
                Ghostable[] ghosties = _target.bones;
                // The skinned mesh goes in slot 0 and its bones in 1..n. This assumes bones.Length
                // does not exceed boneCount, or the copy runs out of range.
                Ghostable[] targets = new Ghostable[_target.boneCount + 1];
                targets[0] = _target;
                for (int i = 0; i < ghosties.Length; i++)
                {
                    targets[i+1] = ghosties[i];
                }
                // Starts at Time.fixedTime so that the timestamps added later by
                // GhostRecordHandler.FixedUpdate are measured on the same clock.
                GhostRecordHandler.trackedObjects.Add(new GhostRecordContainer(_name, 100, Time.fixedTime, targets));
            }
            else
            {
                GhostRecordHandler.trackedObjects.Add(new GhostRecordContainer(new GhostRecordStruct(_name, 100, Time.fixedTime, _target)));
            }
        }
    }

    /// <summary>
    /// Pass an array of objects to start continuously recording their transform
    /// </summary>
    /// <param name="_targets">Array of all GameObjects implementing Ghostable to track</param>
    /// <param name="_name">Any string, ideally something unique so the container can be saved later on</param>
    public void startRecording(Ghostable[] _targets, string _name)
    {
        // All targets are merged into one container under a single name, so they start, stop and
        // save together.
        List<Ghostable> tracks = new List<Ghostable>();
        // add all available objects to combined array
        foreach(Ghostable ghost in _targets)
        {
            if (!ghost.isBone)
            {
                if (ghost.isSkinned)
                {
                    Ghostable[] ghosties = ghost.bones;
                    Ghostable[] targets = new Ghostable[ghost.boneCount + 1];
                    targets[0] = ghost;
                    for (int i = 0; i < ghosties.Length; i++)
                    {
                        targets[i+1] = ghosties[i];
                    }
                    tracks.AddRange(targets);
                }
                else
                {
                    tracks.Add(ghost);
                }
            }
        }
        // if incoming array is only bones (skip err)
        if (tracks.Count != 0)
        {
            Ghostable[] cmpTargets = tracks.ToArray();
            GhostRecordHandler.trackedObjects.Add(new GhostRecordContainer(_name, 100, Time.fixedTime, cmpTargets));
        }
    }

    /// <summary>
    /// Pass the ID of the GhostContainer, to stop recording the ghost
    /// </summary>
    /// <param name="_name">ID, or name of the GhostContainer</param>
    public void stopRecording(string _name)
    {
        // If several containers share a name, only the first match is stopped and cached.
        GhostRecordContainer _target = GhostRecordHandler.trackedObjects.Where(p => p.name == _name).FirstOrDefault();
        if (_target != null)
        {
            GhostRecordHandler.trackedObjects.Remove(_target);
			// Stopping does not write to disk. The recording stays in the cache under its name
			// until saveRecordingFromCache is called.
			GhostDataHandler.AddToCache(_name, _target);
        }
        else
        {
            Debug.LogWarning(_name + " is not a valid ID - Aborting");
        }
    }

    /// <summary>
    /// Pass the file name, to save the recording from cache
    ///  Note: Like ghost ID, this file name should be unique.
    ///  This is to prevent unnecessary overwriting
    /// </summary>
    /// <param name="_name">GhostContainer.name</param>
    /// <param name="_saveName">Name of the saved file</param>
	public void saveRecordingFromCache(string _name, bool blocking, string _saveName)
    {
        // blocking selects SaveGhost; otherwise SaveGhostNonBlocking is used.
        if (GhostDataHandler.IsCached(_name))
        {
            if (blocking)
            {
                GhostDataHandler.SaveGhost(_saveName, GhostDataHandler.SaveCache[_name]);
            }
            else
            {
                GhostDataHandler.SaveGhostNonBlocking(_saveName, GhostDataHandler.SaveCache[_name]);
            }
        }
        else
        {
            Debug.LogError("Error E1 - Cache does not contain " + _name);
        }
    }
    #endregion
    #region Replay

    /// <summary>
    /// Loading a Replay, into replay container, and passing back the Replay ID
    /// </summary>
    /// <param name="_name">File name of GhostContainer</param>
    /// <returns>The Replay ID of GhostReplayContainer element</returns>
    public string loadReplay(string _name)
    {
        GhostReplayContainer _deserialized = GhostDataHandler.LoadGhost(_name);
        // The returned ID is the key expected by startReplaying, pauseReplaying, resumeReplaying
        // and stopReplaying.
        return GhostReplayHandler.Add(new GhostReplayContainer(_deserialized));
    }

    /// <summary>
    /// Delete a saved/recorded GhostContainer
    /// </summary>
    /// <param name="_name">File name of GhostContainer</param>
    public void deleteSavedReplay(string _name)
    {
        GhostDataHandler.DeleteSavedReplay(_name);
    }

    /// <summary>
    /// Checks to see if a GhostContainer contains a file name
    /// </summary>
    /// <param name="_name">File name of GhostContainer</param>
    /// <returns>Returns true if GhostContainer Exists</returns>
    public bool isReplayExisting(string _name)
    {
        return GhostDataHandler.CheckIfExists(_name);
    }

    /// <summary>
    /// Start the replay of a ghost, passing the GhostReplayContainer ID
    /// </summary>
    /// <param name="_id">GhostReplayContainer.uniqueID</param>
    public void startReplaying(string _id)
    {
        GhostReplayContainer _target = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
        if (_target != null)
        {
			// The last element of replayCollection is the one the camera and the opponent follow.
			// An empty collection skips all of that hookup.
			int structCount = _target.replayCollection.Count;
            if(RecordingManager.instance != null && structCount>0)
            {
				// Reset to 0 by OnPlayerReplayStarted.
				countReplay++;
                if (_target.name == RecordingManager.instance.playerFileName)
                {
					Camera.main.GetComponent<SmoothFollow> ().target = _target.replayCollection [structCount - 1].ghostObject.transform;
					TrackTarget.instance.SetPlayer (_target.replayCollection [structCount - 1].ghostObject.transform, true);
					ReplayManager.instance.playerVehicles[0].SetTarget (_target.replayCollection [structCount - 1].ghostObject.transform);
                }
                if (_target.name != RecordingManager.instance.playerFileName)
                {
					TrackTarget.instance.SetOpponent (_target.replayCollection [structCount - 1].ghostObject.transform, true);
                    // ReplayManager spawns the one opponent vehicle into slot 0.
                    ReplayManager.instance.opponentVehicles[0].gameObject.SetActive(true);
					ReplayManager.instance.opponentVehicles[0].SetTarget (_target.replayCollection [structCount - 1].ghostObject.transform);
					// While the opponent is recorded, the camera follows the opponent ghost
					// instead of the player's.
					if (RecordingManager.instance.isOpponentRecording) 
					{
						Camera.main.GetComponent<SmoothFollow> ().target = _target.replayCollection [structCount - 1].ghostObject.transform;
					}
                }
            }

            int count = 0;

            foreach (GhostReplayStruct _replayTarget in _target.replayCollection)
            {
                if (RecordingManager.instance != null)
                {
					if (_target.name == RecordingManager.instance.playerFileName) 
					{
                        // Player ghost objects need a MeshRenderer here. They are moved under
                        // plrRplyParent so they stay grouped apart from opponent ghosts.
                        _replayTarget.ghostObject.GetComponent<MeshRenderer>().material = ReplayManager.instance.playerVehicles[count].vehicleMaterial;
                        _replayTarget.ghostObject.transform.parent = plrRplyParent.transform;
					}
				}
				_replayTarget.ActivateGhostObject (true);
            }
            // Ghost objects are activated before replay is set to true.
            _target.replay = true;
        }
        else
        {
            Debug.LogWarning(_id + " is not a valid ID - Aborting");
        }
    }

    /// <summary>
    /// Stop the replay of a ghost, deleting the GhostReplayObjects and Replay Container
    /// </summary>
    /// <param name="_id">GhostReplayContainer.uniqueID</param>
    public void stopReplaying(string _id)
    {
        // isReplaying only checks that the ID is loaded, not that it is playing, so paused replays
        // are also stopped and removed.
        if (isReplaying(_id) == true)
        {
            GhostReplayContainer _target = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
            if (_target != null)
            {
                int index = GhostReplayHandler.recordedObjects.IndexOf(_target);
                GhostReplayHandler.Finished(index);
            }
            else
            {
                Debug.LogWarning(_id + " is not a valid ID - Aborting");
            }
        }
    }

    /// <summary>
    /// Returns whether the ID exists
    /// </summary>
    /// <param name="_id">GhostReplayContainer.uniqueID</param>
    public bool isReplaying(string _id)
    {
        GhostReplayContainer _target = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
        if (_target != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Pause the replay of a ghost, passing the GhostReplayContainer ID
    /// </summary>
    /// <param name="_id">GhostReplayContainer.uniqueID</param>
    public void pauseReplaying(string _id)
    {
        GhostReplayContainer _target = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
        if (_target != null)
        {
            foreach (GhostReplayStruct _replayTarget in _target.replayCollection)
            {
                // Stores the pause moment so resumeReplaying can work out how long playback was
                // halted.
                _replayTarget.paused = Time.time;
            }
            _target.replay = false;
        }
        else
        {
            Debug.LogWarning(_id + " is not a valid ID - Aborting");
        }
    }
    /// <summary>
    /// Resume the replay of a ghost, passing the GhostReplayContainer ID
    /// </summary>
    /// <param name="_id">GhostReplayContainer.uniqueID</param>
    public void resumeReplaying(string _id)
    {
        GhostReplayContainer _target = GhostReplayHandler.recordedObjects.Where(p => p.uniqueID == _id).FirstOrDefault();
        if (_target != null)
        {
            foreach (GhostReplayStruct _replayTarget in _target.replayCollection)
            {
                // Shifts the start forward by the paused duration so playback resumes where it
                // stopped. Example: started 5, paused at 12, resumed at 20 gives started 13, and
                // elapsed time is still 7.
                _replayTarget.started += Time.time - _replayTarget.paused;
            }
            _target.replay = true;
        }
        else
        {
            Debug.LogWarning(_id + " is not a valid ID - Aborting");
        }
    }
    #endregion

    #region Load/Send Replay
    public byte[] shareReplay(string _name)
    {
        return GhostDataHandler.ShareReplay(_name);
    }

    public void receiveReplay(string _name, byte[] _data)
    {
       GhostDataHandler.ReceiveReplay(_name, _data);
    }
    #endregion
    /// <summary>
    /// Static entry points for the data and replay handlers. They require instance to be set by
    /// Awake, and do nothing when no one has subscribed.
    /// </summary>
    public static void isSaved(string _name)
    {
        if (instance.OnSaved != null)
        {
            instance.OnSaved(_name);
        }
    }
    public static void isFinished(string _id)
    {
        if (instance.OnFinished != null)
        {
            instance.OnFinished(_id);
        }
    }

    void OnPlayerReplayStarted()
    {
        countReplay = 0;
    }

    void OnDestroy()
    {
        if (RecordingManager.instance != null)
        {
            // Unsubscribes so the manager does not call back into a destroyed component.
            RecordingManager.instance.OnPlayerReplayStarted -= OnPlayerReplayStarted;
        }
    }
}
