/*
 * Holds an Inspector tag and platform reference; Start and Update have empty bodies.
 */
using UnityEngine;

public class ReplayBodyCollision : MonoBehaviour {

	public string myTag;
	int triggerFlag;
	public Transform platformReference;
	int crashedFlag;
	
	void Start ()
	{
	}

	void Update ()
	{
	}
}
