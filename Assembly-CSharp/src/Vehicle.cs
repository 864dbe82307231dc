/*
 * Holds per-vehicle settings as public fields with no behavior of its own; ReplayManager sets
 * characterNum on spawned opponents.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour
{
	public int characterNum;
	public string characterName;
	public Texture2D contestentTexture;
	public Transform contestentIcon;
	public Transform animationCharacter;
	public Material vehicleMaterial;
	public bool followPosition = true;
	public bool followRotation = true;
	public Transform target;
	private float yAngle;
	private Vector3 myRotation;
	/// <summary>
	/// Velocity parts are public for other scripts but hidden in the Inspector.
	/// </summary>
	[HideInInspector]
	public float _xVel;
	[HideInInspector]
	public float _yVel;
	[HideInInspector]
	public float _zVel;
}
