// Stand-in for the Unity engine (UnityEngine): Time, Screen, Input, Application, PlayerPrefs,
// Debug, Resources, yield instructions, attributes and enums. The host sets input, platform,
// data folders and screen size.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		internal static bool inFixedStep;

		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		static float frameTime;
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }
		internal static float realtimeSinceStartup;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void Reset()
		{
			frameTime = fixedTime = frameDelta = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}

		/// <summary>
		/// The step is not capped in this stub, whereas Unity limits deltaTime by
		/// Time.maximumDeltaTime.
		/// </summary>
		internal static void Advance(float dt)
		{
			frameDelta = dt * timeScale;
			realtimeSinceStartup += dt;
			frameTime += frameDelta;
			frameCount++;
		}
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>Input as the host sets it for the coming frame; button down and up last one frame.</summary>
	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly List<Touch> touches = new List<Touch>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Count; } }

		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// An axis the host never set reads 0 in this stub, where Unity throws an ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static void SetMouseButton(int button, bool pressed)
		{
			if (held[button] == pressed) return;
			held[button] = pressed;
			if (pressed) down[button] = true; else up[button] = true;
		}

		public static void SetTouches(params Touch[] current) { touches.Clear(); touches.AddRange(current); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
		}

		internal static void Reset()
		{
			Array.Clear(held, 0, 3);
			EndFrame();
			touches.Clear();
			axes.Clear();
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get; set; }
		public static string streamingAssetsPath { get; set; }
		public static int targetFrameRate { get; set; }

		/// <summary>
		/// Nothing is opened in this stub; the URL is only written to the console, while Unity
		/// hands it to the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(SceneManager.NameOf(index)); }
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

		internal static void Reset(string folder)
		{
			platform = RuntimePlatform.WindowsEditor;
			persistentDataPath = Path.Combine(folder, "persistent");
			streamingAssetsPath = Path.Combine(folder, "StreamingAssets");
			Directory.CreateDirectory(persistentDataPath);
			Directory.CreateDirectory(streamingAssetsPath);
		}
	}

	/// <summary>
	/// Values live only in memory for this process and are never written to disk, unlike Unity,
	/// which saves them between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float f ? f : 0f; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		/// <summary>There are no assets here: loading gives a blank placeholder named by its path.</summary>
		public static T Load<T>(string path) where T : Object
		{
			T placeholder = (T)Activator.CreateInstance(typeof(T), true);
			placeholder.name = path;
			return placeholder;
		}
		public static Object[] LoadAll(string path) { return new Object[0]; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A wait in unscaled seconds, so it ends while the game is paused.</summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction { }

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum AnimationBlendMode { Blend, Additive }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is discarded, so AddComponent here never adds required components, as Unity
		/// does for this attribute.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
