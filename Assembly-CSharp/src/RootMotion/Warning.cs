/*
 * Logs at most one warning while the shared static logged flag stays set, skipping calls outside
 * Play mode unless logInEditMode is true.
 */
using UnityEngine;

namespace RootMotion {

	// Wrapper for conditional warnings
	public static class Warning {

		public static bool logged;

		public delegate void Logger(string message);

		public static void Log(string message, Logger logger, bool logInEditMode = false) {
			if (!logInEditMode && !Application.isPlaying) return;

			if (!logged) {
				// A null logger still sets logged, consuming the warning.
				if (logger != null) logger(message);
				logged = true;
			}
		}  
		
		public static void Log(string message, Transform context, bool logInEditMode = false) {
			if (!logInEditMode && !Application.isPlaying) return;

			if (!logged) {
				Debug.LogWarning(message, context);
				logged = true;
			}
		}   
	}
}
