// Stand-in for the Unity engine's UI and scene modules (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): widgets keep their values; scene loads go through the engine loop.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public FontStyle fontStyle;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		/// <summary>
		/// This is a plain field: unlike Unity's Slider, setting it is not clamped to a range and
		/// raises no change event.
		/// </summary>
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly List<string> names = new List<string>();
		static Scene active;

		/// <summary>Raised when a scene loads; the host builds the scene's objects here.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.Load(sceneName, mode); }

		internal static string NameOf(int index) { return names[index]; }

		static Scene Named(string sceneName)
		{
			if (!names.Contains(sceneName)) names.Add(sceneName);
			// The buildIndex is the order in which names were first seen since Reset, not Unity's
			// build settings list, so any name gets one.
			return new Scene { name = sceneName, buildIndex = names.IndexOf(sceneName) };
		}

		internal static void SetActive(string sceneName) { active = Named(sceneName); }

		internal static void RaiseLoaded(string sceneName, LoadSceneMode mode)
		{
			if (sceneLoaded != null) sceneLoaded(Named(sceneName), mode);
		}

		internal static void Reset()
		{
			names.Clear();
			active = new Scene { name = "", buildIndex = -1 };
			sceneLoaded = null;
		}
	}
}
