using UnityEngine;

namespace RootMotion {
	// A static class for dealing with Quaternions
	public static class QuaTools {

		// Creates a Quaternion that rotates around axis from a to b
		public static Quaternion FromToAroundAxis(Vector3 fromDirection, Vector3 toDirection, Vector3 axis) {
			// ToAngleAxis always gives a positive angle, and its axis may point either way.
			// Flipping the sign when that axis opposes the given axis keeps the turn direction.
			Quaternion fromTo = Quaternion.FromToRotation (fromDirection, toDirection);
			
			float angle = 0f;
			Vector3 tempAxis = Vector3.zero;
			fromTo.ToAngleAxis (out angle, out tempAxis);
			
			float dot = Vector3.Dot (tempAxis, axis);
			if (dot < 0f) angle = -angle;
			
			return Quaternion.AngleAxis (angle, axis);
		}

		/// <summary>
		/// Result C satisfies rotation * C == localSpace, so ConvertAxis(rotation, C) gives
		/// localSpace back.
		/// </summary>
		public static Quaternion GetAxisConvert(Quaternion localSpace, Quaternion rotation) {
			// Get rotation relative to childSpace
			Quaternion q = Quaternion.Inverse(Quaternion.Inverse(localSpace) * rotation);

			return q;
		}

		public static Quaternion ConvertAxis(Quaternion rotation, Quaternion axisConvert) {
			return rotation * axisConvert;
		}
	}
}
