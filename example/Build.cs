// The example's scene-building helpers: plain objects, UI widgets with blank placeholder art, and
// buttons wired by name to the handlers the scene gives them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Build
	{
		/// <summary>A plain object under a parent, at a local position.</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		/// <summary>A screen-space canvas: its centre is the screen's centre, one unit is one pixel.</summary>
		public static RectTransform Canvas(string name = "Canvas")
		{
			return Rect(name, null, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
		}

		public static RectTransform Rect(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 50f)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			RectTransform rt = (RectTransform)go.transform;
			if (parent != null) rt.SetParent(parent, false);
			rt.localPosition = new Vector3(x, y, 0f);
			rt.sizeDelta = new Vector2(w, h);
			return rt;
		}

		public static Text Label(string name, Transform parent, string text = "", float x = 0f, float y = 0f)
		{
			Text label = Rect(name, parent, x, y, 300f, 60f).gameObject.AddComponent<Text>();
			label.text = text;
			return label;
		}

		public static Image Image(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f)
		{
			Image image = Rect(name, parent, x, y, w, h).gameObject.AddComponent<Image>();
			image.sprite = Blank<Sprite>(name);
			return image;
		}

		public static RawImage Raw(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f)
		{
			RawImage image = Rect(name, parent, x, y, w, h).gameObject.AddComponent<RawImage>();
			image.texture = Blank<Texture>(name);
			return image;
		}

		/// <summary>Missing art: a blank placeholder asset named after what it stands for.</summary>
		public static T Blank<T>(string name) where T : UnityEngine.Object
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = name;
			return asset;
		}

		/// <summary>
		/// A UI button wired, as in the scene's inspector, to a handler: clicking it by name calls the
		/// handler while the button is on screen and interactable.
		/// </summary>
		public static Button Button(string name, Transform parent, Action onClick, float x = 0f, float y = 0f, float w = 160f, float h = 60f)
		{
			RawImage image = Raw(name, parent, x, y, w, h);
			Button button = image.gameObject.AddComponent<Button>();
			Host.clicks[name] = () =>
			{
				if (!button || !button.gameObject.activeInHierarchy || !button.interactable) Console.WriteLine("(" + name + " is not on screen)");
				else onClick();
			};
			return button;
		}

		/// <summary>A held button (the drive buttons): pressing and releasing call its down and up handlers.</summary>
		public static Button Hold(string name, Transform parent, Action down, Action up, float x = 0f, float y = 0f)
		{
			Button button = Button(name, parent, down, x, y);
			Host.presses[name] = Host.clicks[name];
			Host.clicks.Remove(name);
			Host.releases[name] = () => { if (button && button.gameObject.activeInHierarchy) up(); };
			return button;
		}

		/// <summary>
		/// A button that listens to the mouse itself (AkButtonListener): a click is the mouse pressed
		/// and released over its centre, one frame each.
		/// </summary>
		public static T MouseButton<T>(string name, Transform parent, float x = 0f, float y = 0f, float w = 160f, float h = 60f) where T : AkButtonListener
		{
			RawImage image = Raw(name, parent, x, y, w, h);
			T listener = image.gameObject.AddComponent<T>();
			Host.clicks[name] = () =>
			{
				Input.mousePosition = image.transform.position;
				Input.SetMouseButton(0, true);
				Engine.Frame();
				Input.SetMouseButton(0, false);
			};
			return listener;
		}

		public static AudioSource Sound(GameObject go, string clip)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip(clip, 1f);
			source.playOnAwake = false;
			return source;
		}

		public static Animation Animation(GameObject go, params string[] clips)
		{
			Animation anim = go.AddComponent<Animation>();
			foreach (string clip in clips) anim.AddClip(Blank<AnimationClip>(clip), clip);
			return anim;
		}

		public static Collider Collider(GameObject go, bool isTrigger, string tag = "Untagged")
		{
			Collider collider = go.AddComponent<Collider>();
			collider.isTrigger = isTrigger;
			go.tag = tag;
			return collider;
		}

		public static Camera MainCamera(float x = 0f, float y = 0f, float z = -10f)
		{
			GameObject go = Obj("Main Camera", null, x, y, z);
			go.tag = "MainCamera";
			go.AddComponent<AudioListener>();
			return go.AddComponent<Camera>();
		}
	}
}
