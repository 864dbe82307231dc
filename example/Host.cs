// The example: the host's part that Unity plays in the real game. It starts the engine stand-in,
// builds each scene when it loads (Scenes), and turns typed lines into the player's input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	public static class Host
	{
		/// <summary>What each named button of the loaded scenes is wired to.</summary>
		public static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Action> presses = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Action> releases = new Dictionary<string, Action>();

		static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
		static string shownScene = "";

		/// <summary>The folder the game ships its data in: the streaming assets, under the main code.</summary>
		public static string ShippedStreamingAssets
		{
			get
			{
				string dir = AppContext.BaseDirectory;
				while (dir != null && !Directory.Exists(Path.Combine(dir, "Assembly-CSharp"))) dir = Path.GetDirectoryName(dir);
				return Path.Combine(dir ?? ".", "Assembly-CSharp", "StreamingAssets");
			}
		}

		/// <summary>A clean engine with the game's data in a temporary copy, and the scene builders hooked up.</summary>
		public static void Install()
		{
			Engine.Reset();
			clicks.Clear(); presses.Clear(); releases.Clear(); shown.Clear();
			shownScene = "";
			if (Directory.Exists(ShippedStreamingAssets)) Copy(ShippedStreamingAssets, Application.streamingAssetsPath);
			Scenes.FillProducts();
			SceneManager.sceneLoaded += Build;
		}

		/// <summary>Loads the first scene, as the player does when the game starts.</summary>
		public static void Start()
		{
			Application.LoadLevel("FirstScene");
			Engine.Frame();
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		static void Build(Scene scene, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) { clicks.Clear(); presses.Clear(); releases.Clear(); }
			Scenes.Build(scene.name);
		}

		/// <summary>Carries out one typed line; false once the line is "quit".</summary>
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "quit": return false;
				case "click": Invoke(clicks, arg); Engine.Frame(); break;
				case "press": Invoke(presses, arg); Engine.Frame(); break;
				case "release": Invoke(releases, arg); Engine.Frame(); break;
				case "frames": Engine.Frames(int.Parse(arg)); break;
				case "wait": Engine.Seconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "touch": Contact(arg, words.Length > 2 ? words[2] : null, true); Engine.Frame(); break;
				case "leave": Contact(arg, words.Length > 2 ? words[2] : null, false); Engine.Frame(); break;
				default: Console.WriteLine("? lines: click <button> | press <button> | release <button> | frames <n> | wait <seconds> | touch <object> [<mover>] | leave <object> [<mover>] | quit"); break;
			}
			Report();
			return true;
		}

		static void Invoke(Dictionary<string, Action> table, string name)
		{
			Action handler;
			if (table.TryGetValue(name, out handler)) handler();
			else Console.WriteLine("(no button " + name + " here)");
		}

		/// <summary>
		/// The contact the missing physics would report between the mover (the player's bike unless
		/// named) and a named object: trigger messages when either collider is a trigger, collision
		/// messages otherwise, sent to both objects.
		/// </summary>
		public static void Contact(string objectName, string moverName, bool enter)
		{
			GameObject target = GameObject.Find(objectName);
			GameObject mover = moverName != null ? GameObject.Find(moverName) : (BikeController.instance != null ? BikeController.instance.gameObject : null);
			if (target == null || mover == null)
			{
				Console.WriteLine("(nothing named " + (target == null ? objectName : moverName) + " here)");
				return;
			}
			Collider other = target.GetComponent<Collider>();
			foreach (Collider part in Colliders(mover.transform))
			{
				if (other == null || !other.enabled || !part.enabled) continue;
				if (part.isTrigger || other.isTrigger)
				{
					string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
					target.SendMessage(message, part);
					part.gameObject.SendMessage(message, other);
				}
				else
				{
					string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
					target.SendMessage(message, new Collision());
					part.gameObject.SendMessage(message, new Collision());
				}
			}
		}

		static List<Collider> Colliders(Transform t)
		{
			List<Collider> found = new List<Collider>();
			if (!t.gameObject.activeInHierarchy) return found;
			Collider own = t.gameObject.GetComponent<Collider>();
			if (own != null) found.Add(own);
			for (int i = 0; i < t.childCount; i++) found.AddRange(Colliders(t.GetChild(i)));
			return found;
		}

		/// <summary>Prints what changed on screen: the scene, and the texts that appeared or changed.</summary>
		public static void Report()
		{
			string scene = Application.loadedLevelName;
			if (scene != shownScene)
			{
				Console.WriteLine("== scene " + scene);
				shownScene = scene;
				shown.Clear();
			}
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			{
				string before;
				if (shown.TryGetValue(text, out before) && before == text.text) continue;
				shown[text] = text.text;
				if (text.text != "") Console.WriteLine("  " + text.name + ": " + text.text);
			}
		}
	}
}
