/*
 * Three HDR bloom settings: Auto at zero, then On and Off.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}
}
