/*
 * Declares Inspector fields and three events with their delegate types; Start and LateUpdate have
 * empty bodies.
 */
using UnityEngine;

public class ReplayTrigger : MonoBehaviour
{
	public string myTag;
	public Transform platformReference;
	public string parentName;
	public Material myMaterial;
	private Material[] playerCarMaterials;
	private Material[] oppMaterials;
	int crashedFlag;
	public int actualOpponentNumber;
	public int collisionFlag;
	float alphaValue;
	[HideInInspector]	//for cancelReplay
	public float duration;
	public Material transparentMaterial;
	private int ALPHA_VALUE;
	public event OnCrashed_EH OnCrashedEvent;
	
	public delegate void OnCrashed_EH();
	public event OnRestartFromCP_Replay OnRestartFromCP_replay;

	public delegate void OnRestartFromCP_Replay();

	/// <summary>
	/// Static, so subscribers attach to the class itself and stay attached across instances and
	/// scenes until they unsubscribe.
	/// </summary>
	public static event RestartPlayerFromCP_Replay OnRestartPlayerFromCP_Replay;

	public delegate void RestartPlayerFromCP_Replay();
	
	
	void Start ()
	{
		
	}
	
	void LateUpdate ()
	{
		
	}
}
