/*
 * Plays registered replay containers every physics step: FixedUpdate passes Time.time to each
 * entry's MoveToNext, and the first entry that reports false marks its container as finished and
 * notifies RecordingManager. Finished then destroys the container's ghost objects, removes it and
 * reports its uniqueID to GhostTool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class GhostReplayHandler : MonoBehaviour
{
    public static List<GhostReplayContainer> recordedObjects = new List<GhostReplayContainer>();
    /// <summary>
    /// Positions whose end was already reported, so each container notifies RecordingManager once;
    /// Finished clears it because removing a container shifts later positions.
    /// </summary>
    static List<int> deletePositions = new List<int>();

    void ReplayMovement(int _pos, float _time)
    {
        if (recordedObjects[_pos].replay == false)
            return;
        for (int i = 0; i < recordedObjects[_pos].replayCollection.Count; i++)
        {
            // MoveToNext runs before the deletePositions check in this expression, so every entry
            // keeps being advanced after the first one finishes.
            if (!recordedObjects[_pos].replayCollection[i].MoveToNext(i, _time) && !deletePositions.Contains(_pos))
            {
                deletePositions.Add(_pos);
                Debug.Log("FinishedReplaying at this point : " + recordedObjects[_pos].replayCollection[i].name);
                if (RecordingManager.instance != null)
                {
                    // While an opponent recording is active any finishing replay reports
                    // PlrReplayFinished; otherwise only the entry named after the player file
                    // does.
                    if (RecordingManager.instance.isOpponentRecording == true)
                    {
                        RecordingManager.instance.PlrReplayFinished();
                    }
                    else if (recordedObjects[_pos].replayCollection[i].name == RecordingManager.instance.playerFileName)
                    {
                        Debug.Log("PlrReplayFinished");
                        RecordingManager.instance.PlrReplayFinished();
                    }
                }
            }
        }

    }
    void FixedUpdate()
    {
        for (int i = 0; i < recordedObjects.Count; i++)
        {
            ReplayMovement(i, Time.time);
        }
    }
    public static string Add(GhostReplayContainer _cont)
    {
        recordedObjects.Add(_cont);
        return _cont.uniqueID;
    }
    /// <summary>
    /// _pos must be a valid index into recordedObjects; an empty list makes the call do nothing.
    /// </summary>
    public static void Finished(int _pos)
    {
        if (recordedObjects.Count > 0)
        {
            string uniqueId = recordedObjects[_pos].uniqueID;
            foreach (GhostReplayStruct repStruct in recordedObjects[_pos].replayCollection)
            {
                Destroy(repStruct.GetGhostObject());
            }
            deletePositions.Clear();
            recordedObjects.RemoveAt(_pos);
            GhostTool.isFinished(uniqueId);
        }
    }
}
