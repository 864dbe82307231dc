/*
 * Stores, shares, deletes and loads ghost replay files named "<name>.ghost" in an
 * Ak_Replays/ReplaysContainer/AllReplays folder under Unity's streaming assets or persistent data
 * path. Init must run first so those folders exist before SaveGhost, ReceiveReplay or LoadToCache
 * create or open files in them. Saving writes a record container field by field with BinaryWriter,
 * and LoadToCache reads the same fields back in the same order, so the two must change together. A
 * loaded file becomes a GhostReplayContainer kept in CachedReplays, while SaveCache separately
 * holds record containers handed to AddToCache.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using System;

public class GhostDataHandler : MonoBehaviour
{

    static GhostDataHandler instance;
	/// <summary>
	/// Keyed by replay name; holds only containers given to AddToCache and is the only map IsCached
	/// looks at, not CachedReplays.
	/// </summary>
	public static Dictionary<string, GhostRecordContainer> SaveCache = new Dictionary<string, GhostRecordContainer>();
	/// <summary>
	/// Set by LoadToCache to the record count of the last file it read; stays 0 until a file is
	/// loaded.
	/// </summary>
	public static int totalGhostInOneContainer;
    public static void Init()
    {

        // Directory.CreateDirectory does nothing for a folder that already exists, so these calls
        // can run on every start.
        Directory.CreateDirectory(Application.streamingAssetsPath + "/Ak_Replays");
        Directory.CreateDirectory(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer");
        Directory.CreateDirectory(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays");
        Resources.LoadAll("ReplaysContainer/");

        // The persistent tree is built only when its deepest folder is missing; otherwise only a
        // log line is printed.
        if (!Directory.Exists(Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Ak_Replays");
            Directory.CreateDirectory(Application.persistentDataPath + "/Ak_Replays/ReplaysContainer");
            Directory.CreateDirectory(Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays");
            Resources.LoadAll("ReplaysContainer/");
            print("Already creatinfgggggggg");
        }
        else
        {
            print("Already exist");
        }



    }
    /// <summary>
    /// Keyed by replay name; LoadToCache overwrites the entry each time it reads a file.
    /// </summary>
    static Dictionary<string, GhostReplayContainer> CachedReplays = new Dictionary<string, GhostReplayContainer>();

    public static bool IsCached(string _name)
    {
        return SaveCache.ContainsKey(_name);
    }
    /// <summary>
    /// Reads the file from disk on every call, even when the name is already in CachedReplays, and
    /// returns the freshly built container; a missing or truncated file throws out of LoadToCache.
    /// </summary>
    public static GhostReplayContainer LoadGhost(string _name)
    {
        LoadToCache(_name);
        return CachedReplays[_name];
    }
    public static void AddToCache(string name, GhostRecordContainer replay)
    {
       // Stores a new container built from the given one rather than the caller's instance; a
       // repeated name replaces the earlier entry.
       SaveCache[name] = new GhostRecordContainer(replay) ;
    }
    /// <summary>
    /// Both paths go through Path.GetFullPath, so ".." segments collapse before comparing, and the
    /// added trailing separator stops a sibling such as "AllReplaysOld" from matching as a prefix.
    /// Example: name "../x" gives ".../AllReplays/../x.ghost", which resolves to
    /// ".../ReplaysContainer/x.ghost" and returns false. The comparison is ordinal, so case must
    /// match.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string fullFolder = Path.GetFullPath(folder);
        if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            fullFolder += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
    }
    /// <summary>
    /// Returns the raw bytes of a replay in the streaming assets folder, or null with an error log
    /// when the name resolves outside the folder or no file exists.
    /// </summary>
    public static byte[] ShareReplay(string _name)
    {
        string filename = _name + ".ghost";
        filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        if (!IsInsideFolder(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/", filename))
        {
            Debug.LogError("No such file");
            return null;
        }
        if (File.Exists(filename))
        {
            FileStream fileStram = File.Open(filename, FileMode.Open, FileAccess.Read);

            // Read the source file into a byte array.
            byte[] bytes = new byte[fileStram.Length];
            fileStram.Read(bytes, 0, bytes.Length);
            fileStram.Close();

            return bytes;
        }
        else
        {
            Debug.LogError("No such file");
            return null;
        }
    }
    /// <summary>
    /// Removes the file only from the streaming assets folder; a persistent data copy, which
    /// LoadToCache tries first, is left in place.
    /// </summary>
    public static void DeleteSavedReplay(string _name)
    {
        string filename = _name + ".ghost";
        filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        if (IsInsideFolder(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/", filename) && File.Exists(filename))
        {
            File.Delete(filename);
        }
        else
        {
            Debug.LogWarning("No such replay: " + _name + " - Deleting aborted");

        }

    }
    /// <summary>
    /// File.Create replaces any existing file with the same name. Returns false only when the name
    /// resolves outside the folder; a null _data or an I/O error throws instead.
    /// </summary>
    public static bool ReceiveReplay(string _name, byte[] _data)
    {
        string filename = _name + ".ghost";
        filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        if (!IsInsideFolder(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/", filename))
        {
            return false;
        }
        using (FileStream fs = File.Create(filename))
        {
            fs.Write(_data, 0, _data.Length);
        }
        return true;
    }
    /// <summary>
    /// is replay exists
    /// </summary>
    public static bool CheckIfExists(string _name)
    {
        // Only the streaming assets folder is checked, so a replay stored just under the
        // persistent data path reports false.
        string filename = _name + ".ghost";
        filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        if (IsInsideFolder(Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/", filename) && File.Exists(filename))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The persistent data copy is tried first on every platform, and the streaming assets copy is
    /// used when that file is missing; the result is stored in CachedReplays under _name.
    /// </summary>
    static void LoadToCache(string _name)
    {
        string filename = _name + ".ghost";
        print("**Level : " + filename);
        {
            print("Move.........");
      
            if (Application.isMobilePlatform)
            {
                if (_name != RecordingManager.instance.playerFileName)
                {
                    filename = Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
                    print("11****fileName.. " + filename);
                }
                else
                {
                    filename = Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
                    print("****fileName.. " + filename);
                }
            }
            else
            {
                filename = Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
            }
        }
        // SaveGhost, ReceiveReplay and saves in the editor write to the streaming assets folder.
        if (!File.Exists(filename))
        {
            filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + _name + ".ghost";
        }


        print("Exists " + File.Exists(filename));
        FileStream ghostFile = null;
        print("Path.............." + filename);
        
        print("1fileeee " + ghostFile);
        // When neither file exists this throws FileNotFoundException, which is outside the try and
        // so reaches the caller.
        ghostFile = File.Open(filename,FileMode.Open,FileAccess.Read) ;
        print("fileeee " + ghostFile);
        print("fileeee " + ghostFile.CanRead);
        


        // The reads follow the order SaveGhost and GhostSaveHelper write: name, finishedTime,
        // record count, then per record its name, skipStep, id, skinned and bone flags, material
        // path count and paths, movement count, and per movement a float key, enabled flag and
        // three floats each for position, scale and rotation.
        BinaryReader ghostReader = new BinaryReader(ghostFile);
        try
        {
            print("try inside ");
            GhostRecordContainer _loadStruct = new GhostRecordContainer();
            _loadStruct.name = ghostReader.ReadString();
            _loadStruct.finishedTime = ghostReader.ReadSingle();
            int _nbrRecord = ghostReader.ReadInt32();
			totalGhostInOneContainer = _nbrRecord;
            _loadStruct.recordCollection = new List<GhostRecordStruct>();
            // Bone records are attached to the most recent skinned non-bone record, so in the file
            // each skinned mesh must come before its bones; a bone read before any skinned record
            // gets null.
            Ghostable lastSkinnedObject = null;
            for (int i = 0; i < _nbrRecord; i++)
            {
                string rName = ghostReader.ReadString();
                int rSkipStep = ghostReader.ReadInt32();
                string rid = ghostReader.ReadString();
                bool isSkinned = ghostReader.ReadBoolean();
                bool isBone = ghostReader.ReadBoolean();
                int _lenMaterialsStr = ghostReader.ReadInt32();
                string[] rMaterialsPath = new string[_lenMaterialsStr];
                for (int j = 0; j < _lenMaterialsStr; j++)
                {
                    rMaterialsPath[j] = ghostReader.ReadString();

                }
                // A key repeated in the file keeps the last transform read for it.
                int lenghostMovements = ghostReader.ReadInt32();
                Dictionary<float, GhostTransform> _gMov = new Dictionary<float, GhostTransform>();
                for (int j = 0; j < lenghostMovements; j++)
                {
                    float _key = ghostReader.ReadSingle();
                    bool _isEnabled = ghostReader.ReadBoolean();
                    float px = ghostReader.ReadSingle();
                    float py = ghostReader.ReadSingle();
                    float pz = ghostReader.ReadSingle();
                    Vector3 rpos = new Vector3(px, py, pz);
                    px = ghostReader.ReadSingle();
                    py = ghostReader.ReadSingle();
                    pz = ghostReader.ReadSingle();
                    Vector3 rscale = new Vector3(px, py, pz);
                    px = ghostReader.ReadSingle();
                    py = ghostReader.ReadSingle();
                    pz = ghostReader.ReadSingle();
                    Vector3 rrot = new Vector3(px, py, pz);
                    _gMov[_key] = new GhostTransform(rpos, rscale, rrot, _isEnabled);
                }

                // A record flagged both skinned and bone takes the bone branch.
                if (isSkinned==true && isBone==false)
                {
                    _loadStruct.recordCollection.Add(new GhostRecordStruct(rName, rSkipStep, _gMov, rid, rMaterialsPath, isSkinned, isBone));
                    lastSkinnedObject = _loadStruct.recordCollection[_loadStruct.recordCollection.Count - 1].trackedObject;
                }
                else if (isBone == true)
                {
                    _loadStruct.recordCollection.Add(new GhostRecordStruct(rName, rSkipStep, _gMov, rid, rMaterialsPath, isSkinned, isBone, lastSkinnedObject));
                }
                else 
                {
                    _loadStruct.recordCollection.Add(new GhostRecordStruct(rName, rSkipStep, _gMov, rid, rMaterialsPath, isSkinned, isBone));
                }
            }

            // The replay container is built while the tracked objects still exist, because its
            // constructor reads each record's trackedObject flags; only afterwards are those
            // GameObjects destroyed.
            CachedReplays[_name] = new GhostReplayContainer(_loadStruct);
            foreach (GhostRecordStruct grs in _loadStruct.recordCollection)
            {

                GameObject.Destroy(grs.trackedObject.gameObject);

            }
            Debug.Log("Load to cache " + CachedReplays[_name]);

        }
        catch (SerializationException e)
        {
            // Only SerializationException is logged here; an EndOfStreamException from a truncated
            // file passes on uncaught, while finally still closes the stream.
            Debug.LogError("Deserialization failed - eC12 : " + e.Message);

            throw;
        }
        finally
        {
            ghostFile.Close();
        }
    }
    /// <summary>
    /// Static code can't start a coroutine, so a new GameObject carries a GhostSaveHelper to run
    /// the save over several frames; GhostTool.isSaved is called when it ends.
    /// </summary>
    public static void SaveGhostNonBlocking(string _name, GhostRecordContainer _struct)
    {
        GameObject helper = new GameObject();
        GhostSaveHelper gsHelper = helper.AddComponent<GhostSaveHelper>();
        gsHelper.StartCoroutine(gsHelper.SaveGhostNonblocking(_name, _struct));
    }
    /// <summary>
    /// Writes the whole container in one call, always to the streaming assets folder, replacing any
    /// file of that name; the field order must match LoadToCache.
    /// </summary>
    public static void SaveGhost(string _name, GhostRecordContainer _struct)
    {
        string filename = _name + ".ghost";
        filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        FileStream _file = File.Create(filename);
        BinaryWriter ghostWriter = new BinaryWriter(_file);
        try
        {
            ghostWriter.Write(_struct.name);
            ghostWriter.Write(_struct.finishedTime);
            // Each count is written before its items so the reader knows how many to read;
            // material paths and movements follow the same pattern.
            ghostWriter.Write(_struct.recordCollection.Count);
            foreach (GhostRecordStruct st in _struct.recordCollection)
            {
                ghostWriter.Write(st.name);
                ghostWriter.Write(st.skipStep);
                ghostWriter.Write(st.trackedObject.id);
                ghostWriter.Write(st.trackedObject.isSkinned);
                ghostWriter.Write(st.trackedObject.isBone);
                ghostWriter.Write(st.trackedObject.materialsPath.Length);
                foreach (string str in st.trackedObject.materialsPath)
                {
                    ghostWriter.Write(str);
                }
                ghostWriter.Write(st.ghostMovements.Count);
                foreach (KeyValuePair<float, GhostTransform> entry in st.ghostMovements)
                {
                    ghostWriter.Write(entry.Key);
                    ghostWriter.Write(entry.Value.isEnabled);
                    ghostWriter.Write(entry.Value.position.x);
                    ghostWriter.Write(entry.Value.position.y);
                    ghostWriter.Write(entry.Value.position.z);
                    ghostWriter.Write(entry.Value.scale.x);
                    ghostWriter.Write(entry.Value.scale.y);
                    ghostWriter.Write(entry.Value.scale.z);
                    ghostWriter.Write(entry.Value.rotation.x);
                    ghostWriter.Write(entry.Value.rotation.y);
                    ghostWriter.Write(entry.Value.rotation.z);
                }
            }
        }
        catch (SerializationException e)
        {
            Debug.LogError("Serialization failed - eC01 : " + e.Message);

            throw;
        }
        finally
        {
            // Closing the writer flushes its buffered bytes into the file.
            ghostWriter.Close();
            _file.Close();
        }

    }

}
