using UnityEngine;

/// <summary>
/// Points at the hips bone of a ragdoll, which OpponentVehicle kicks up on a crash.
/// </summary>
public class HipsContainer : MonoBehaviour {

	public Transform hips;
}
