/*
 * Two tweak levels: Basic at zero, Complex at one.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
