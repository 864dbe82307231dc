// Stand-in for the GameAnalytics SDK: no analytics service here, events are logged.
// (The SDK's enums ship with the game's own files, so the status comes in as an Enum.)
using System;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewProgressionEvent(Enum progressionStatus, string progression01)
		{
			Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01);
		}
	}
}
