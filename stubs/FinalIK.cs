// Stand-in for the Final IK plug-in's FullBodyBipedIK: a plain holder of the effector positions;
// no IK is solved here.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class FullBodyBipedIK : MonoBehaviour
	{
		public class Target
		{
			public Vector3 position;
		}

		public class Targets
		{
			public Target rightHandEffector = new Target(), leftHandEffector = new Target();
			public Target rightFootEffector = new Target(), leftFootEffector = new Target();
		}

		public Targets solver = new Targets();
	}
}
