using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One replayed object: its own inactive copy of the recorded object and the recorded samples
/// (seconds since the recording started, and the transform at that moment). MoveToNext places the
/// copy between the two samples around the elapsed replay time. Element 0 of a recording is the
/// data carrier RecordHelper writes (x = lean input, y = crash state); its values also go to the
/// replayed vehicle's animation handler.
/// </summary>
public class GhostReplayStruct {

	public string name;
	public GameObject ghostObject;
	public Dictionary<float, GhostTransform> ghostMovements;
	public float started;
	public float paused;

	float[] times;

	public GhostReplayStruct (GhostRecordStruct _record)
	{
		name = _record.name;
		ghostMovements = _record.ghostMovements;
		if (_record.trackedObject) {
			ghostObject = CopyOf (_record.trackedObject.gameObject);
		}
	}

	public GhostReplayStruct (GhostReplayStruct _copy)
	{
		name = _copy.name;
		ghostMovements = _copy.ghostMovements;
		if (_copy.ghostObject) {
			ghostObject = CopyOf (_copy.ghostObject);
		}
	}

	static GameObject CopyOf (GameObject source)
	{
		GameObject copy = Object.Instantiate (source);
		copy.SetActive (false);
		copy.transform.SetParent (GhostTool.ghostParent);
		return copy;
	}

	public GameObject GetGhostObject ()
	{
		return ghostObject;
	}

	public void ActivateGhostObject (bool status)
	{
		if (ghostObject) {
			ghostObject.SetActive (status);
		}
		if (status) {
			started = Time.time;
		}
	}

	/// <summary>
	/// Returns false once the elapsed time is past the last sample.
	/// </summary>
	public bool MoveToNext (int index, float time)
	{
		if (times == null) {
			times = ghostMovements.Keys.OrderBy (t => t).ToArray ();
		}
		float elapsed = time - started;
		if (times.Length == 0 || elapsed > times [times.Length - 1]) {
			return false;
		}

		int next = 1;
		while (next < times.Length - 1 && times [next] < elapsed) {
			next++;
		}
		int prev = Mathf.Max (next - 1, 0);
		next = Mathf.Min (next, times.Length - 1);
		float span = times [next] - times [prev];
		GhostTransform sample = new GhostTransform (ghostMovements [times [prev]], ghostMovements [times [next]], span > 0f ? (elapsed - times [prev]) / span : 1f);

		if (ghostObject) {
			ghostObject.transform.position = sample.position;
			ghostObject.transform.localScale = sample.scale;
			ghostObject.transform.eulerAngles = sample.rotation;
			Renderer meshRenderer = ghostObject.GetComponent<Renderer> ();
			if (meshRenderer != null) {
				meshRenderer.enabled = sample.isEnabled;
			}
		}

		if (index == 0 && ReplayManager.instance != null && RecordingManager.instance != null) {
			AnimationHandler handler;
			if (name == RecordingManager.instance.playerFileName) {
				handler = ReplayManager.instance.playerVehicles [0].playerAnimChar;
			} else {
				handler = ReplayManager.instance.opponentVehicles [0].opponentAnimChar;
			}
			if (handler != null) {
				handler.leanFrontBackValues = sample.position.x;
				handler.crashedValue = (int)sample.position.y;
			}
		}
		return true;
	}
}
