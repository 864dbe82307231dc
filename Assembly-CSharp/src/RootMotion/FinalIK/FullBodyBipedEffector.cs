using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// Body effectors supported by FBBIK.
	/// </summary>
	[System.Serializable]
	public enum FullBodyBipedEffector {
		/// <summary>
		/// Serialized as integers by order, so reordering changes saved values.
		/// </summary>
		Body,
		LeftShoulder,
		RightShoulder,
		LeftThigh,
		RightThigh,
		LeftHand,
		RightHand,
		LeftFoot,
		RightFoot
	}
}
