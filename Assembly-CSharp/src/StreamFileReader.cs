using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Streams a replay file from the streaming assets to the persistent data folder, where
/// GhostDataHandler loads it, then announces it by name. It sits beside RecordingManager.
/// </summary>
public class StreamFileReader : MonoBehaviour {

	public static StreamFileReader instance;

	public delegate void CompletedFileStream (string name);
	public static event CompletedFileStream OnCompletedFileStream;

	const string REPLAYS_FOLDER = "/Ak_Replays/ReplaysContainer/AllReplays/";
	List<string> copiedFiles = new List<string> ();

	void Awake ()
	{
		instance = this;
	}

	public IEnumerator ReadInfo (string name)
	{
		string source = Application.streamingAssetsPath + REPLAYS_FOLDER + name + ".ghost";
		string copy = Application.persistentDataPath + REPLAYS_FOLDER + name + ".ghost";
		yield return null;

		if (File.Exists (source)) {
			Directory.CreateDirectory (Application.persistentDataPath + REPLAYS_FOLDER);
			File.Copy (source, copy, true);
			copiedFiles.Add (copy);
		} else if (!File.Exists (copy)) {
			Debug.LogError ("Replay file " + name + " is in neither folder");
			yield break;
		}

		if (OnCompletedFileStream != null) {
			OnCompletedFileStream (name);
		}
	}

	/// <summary>
	/// Deletes the copies made by ReadInfo, and nothing else.
	/// </summary>
	public void DeleteAllFiles ()
	{
		foreach (string file in copiedFiles) {
			File.Delete (file);
		}
		copiedFiles.Clear ();
	}
}
