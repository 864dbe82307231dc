/*
 * Three status bar handling choices, valued zero to two by default.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
