using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// A FBBIK limb,
	/// </summary>
	[System.Serializable]
	public enum FullBodyBipedChain {
		/// <summary>
		/// Serialized as integers by order, so reordering changes saved values.
		/// </summary>
		LeftArm,
		RightArm,
		LeftLeg,
		RightLeg
	}
}
