/*
 * Holds the playable side of a replay: a name, finished time and a list of GhostReplayStruct
 * entries, built from a loaded record container, copied from another replay container, or wrapped
 * around one entry or a list. Each instance gets its own GUID string, which GhostReplayHandler
 * uses to identify it.
 */
using System.Collections.Generic;
using System;

public class GhostReplayContainer
{
    public string name;
    /// <summary>
    /// A new GUID per instance, copies included, so a copy never shares the original's ID.
    /// </summary>
    public string uniqueID = System.Guid.NewGuid().ToString();
    public List<GhostReplayStruct> replayCollection = new List<GhostReplayStruct>();
    public float finishedTime;
    /// <summary>
    /// GhostReplayHandler only advances containers whose flag is true; it starts false.
    /// </summary>
    public bool replay;

    /// <summary>
    /// Create a new empty replay container
    /// </summary>
    public GhostReplayContainer()
    {
        name = "null";
    }
    public GhostReplayContainer(GhostReplayStruct _struct)
    {
        name = _struct.name;
        replayCollection.Add(_struct);
    }
    /// <summary>
    /// Records must be ordered so each skinned record is followed straight away by one record per
    /// bone of its SkinnedMeshRenderer, because replayCollection[i] and [j] rely on list positions
    /// matching record positions. Example: a skinned record at 0 with 2 bones adds entries 0, 1 and
    /// 2, pointing 1 and 2 at bones[0] and bones[1]; iterations 1 and 2 then hit the bone check and
    /// are skipped.
    /// </summary>
    public GhostReplayContainer(GhostRecordContainer _struct)
    {
        name = _struct.name;
        finishedTime = _struct.finishedTime;
        for (int i = 0; i < _struct.recordCollection.Count; i++)
        {
            if (_struct.recordCollection[i].trackedObject.isSkinned == true)
            {
                replayCollection.Add(new GhostReplayStruct(_struct.recordCollection[i]));
                var bones = replayCollection[i].ghostObject.GetComponent<UnityEngine.SkinnedMeshRenderer>().bones;
                for (int j = i + 1; j <= i + bones.Length; j++)
                {
                    replayCollection.Add(new GhostReplayStruct(_struct.recordCollection[j]));
                    replayCollection[j].ghostObject = bones[j - i - 1].gameObject;
                }
                continue;
            }
            if (_struct.recordCollection[i].trackedObject.isBone == true)
            {
                continue;
            }
            replayCollection.Add(new GhostReplayStruct(_struct.recordCollection[i]));
        }
    }
    public GhostReplayContainer(GhostReplayContainer _copy)
    {
        name = _copy.name;
        finishedTime = _copy.finishedTime;
        for (int i = 0; i < _copy.replayCollection.Count; i++)
        {
            // Entries are picked by the renderer on their ghost object; one with neither renderer
            // is copied only inside a skinned entry's bone run, where it is re-pointed to the new
            // skinned object's matching bone.
            if (_copy.replayCollection[i].ghostObject.GetComponent<UnityEngine.SkinnedMeshRenderer>() != null)
            {
                replayCollection.Add(new GhostReplayStruct(_copy.replayCollection[i]));
                var bones = replayCollection[replayCollection.Count - 1].ghostObject.GetComponent<UnityEngine.SkinnedMeshRenderer>().bones;
                for (int j = i + 1; j <= i + bones.Length; j++)
                {
                    replayCollection.Add(new GhostReplayStruct(_copy.replayCollection[j]));
                    replayCollection[replayCollection.Count - 1].ghostObject = bones[j - i - 1].gameObject;
                }
                continue;
            }
            if (_copy.replayCollection[i].ghostObject.GetComponent<UnityEngine.MeshRenderer>() != null)
            {
                replayCollection.Add(new GhostReplayStruct(_copy.replayCollection[i]));
                continue;
            }
        }
    }
    public GhostReplayContainer(List<GhostReplayStruct> _structList)
    {
        // The given list is stored itself, not copied, so later changes to it show here; an empty
        // list throws on the first index.
        name = _structList[0].name;
        replayCollection = _structList;
    }
}
