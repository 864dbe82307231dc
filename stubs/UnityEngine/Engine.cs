// Stand-in for the Unity engine (UnityEngine): the player loop. Runs the scripts' messages in
// Unity's order, their coroutines, destruction at the end of the frame and scene loads.
// Host-facing: Reset, Frame/Frames/Seconds, Prefab and Errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, LoadSceneMode>> loads = new List<KeyValuePair<string, LoadSceneMode>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;

		/// <summary>Exceptions thrown by the scripts; Unity logs them and goes on, so does this.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int frame;
			public float until;
			public float untilReal;
			public bool done;
		}

		/// <summary>A clean engine: no objects, prefs, input or scene; time at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); routines.Clear(); toDestroy.Clear(); loads.Clear(); Errors.Clear();
			building = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Screen.width = 1024; Screen.height = 768;
			Random.InitState(0);
			SceneManager.Reset();
			Application.Reset(Path.Combine(Path.GetTempPath(), "engine-standin", Guid.NewGuid().ToString("N")));
		}

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			RunStarts();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each("FixedUpdate");
				Physics();
				Time.inFixedStep = false;
			}
			RunStarts();
			Each("Update");
			RunRoutines();
			foreach (GameObject go in objects.ToArray())
			{
				Animator animator = go.GetComponent<Animator>();
				// Unity sends OnAnimatorIK during the animation update, once per layer that has an
				// IK pass. Here the object of every live, enabled Animator gets it once per frame,
				// after coroutines, with layer index 0.
				if (animator != null && animator.enabled && Live(go)) go.SendMessage("OnAnimatorIK", 0);
			}
			Each("LateUpdate");
			Input.EndFrame();
			FlushDestroy();
			ProcessLoads();
			FlushDestroy();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Runs frames for the given unscaled seconds.</summary>
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f - 0.001f)); }

		/// <summary>Turns a hierarchy into an asset, as a prefab in the project: it takes no part in the scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			pendingAwake.RemoveAll(mb => mb.gameObject.transform.root.gameObject == go);
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		static bool Live(GameObject go) { return !go.destroyed && go.activeInHierarchy && !go.transform.root.gameObject.asset; }

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (building > 0) pendingAwake.Add(mb);
			else if (Live(mb.gameObject)) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && Live(mb.gameObject)) Call(mb, "OnEnable");
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				MonoBehaviour mb = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				if (Live(mb.gameObject)) Wake(mb);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.transform.root.gameObject.asset) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go.transform, list, true);
			foreach (MonoBehaviour mb in list)
			{
				if (nowActive)
				{
					if (!mb.awoken) { if (building > 0) pendingAwake.Add(mb); else Wake(mb); }
					else if (mb.enabled) Call(mb, "OnEnable");
				}
				else if (mb.awoken)
				{
					if (mb.enabled) Call(mb, "OnDisable");
					StopCoroutines(mb, null);
				}
			}
		}

		static void Collect(Transform t, List<MonoBehaviour> list, bool top)
		{
			if (!top && !t.gameObject.active) return;
			foreach (Component c in t.gameObject.components)
				if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			foreach (Transform child in t.children.ToArray()) Collect(child, list, false);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabled && !mb.destroyed && Live(mb.gameObject)) Call(mb, message);
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.started || !mb.awoken || !mb.enabled || mb.destroyed || !Live(mb.gameObject)) continue;
					mb.started = true;
					again = true;
					if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
			}
		}

		/// <summary>
		/// Much less than Unity's physics: there is no gravity, drag, mass or collision, and no
		/// collision or trigger messages are sent. A non-kinematic body only moves by its velocity
		/// times the fixed step.
		/// </summary>
		static void Physics()
		{
			foreach (GameObject go in objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic && Live(go))
					go.transform.position = go.transform.position + body.velocity * Time.fixedDeltaTime;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name && m.GetParameters().Length <= 1);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script, as Unity does: found by name, public or not, with or without its argument.</summary>
		internal static object Call(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator body, string name)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = mb, body = body, name = name };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Fail(e);
				return false;
			}
			// Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine. Anything else
			// yielded, such as WaitForEndOfFrame, WaitForFixedUpdate or a nested coroutine, waits
			// one frame. Unity would instead wait for that event, or for the nested coroutine to
			// end.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount + 1;
			r.until = wait != null ? Time.time + wait.seconds : float.MinValue;
			WaitForSecondsRealtime real = r.body.Current as WaitForSecondsRealtime;
			r.untilReal = real != null ? Time.realtimeSinceStartup + real.seconds : float.MinValue;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if (Time.frameCount < r.frame || Time.time < r.until || Time.realtimeSinceStartup < r.untilReal) continue;
				if (!Step(r)) r.done = true;
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == (object)mb && (name == null || r.name == name)) r.done = true;
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if (Object.IsNull(obj)) return;
			// Objects that are neither GameObjects nor components, such as materials, are marked
			// destroyed at once, while Unity delays every Destroy until the current Update loop
			// ends. GameObjects and components are queued until the end of the frame.
			if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
			if (immediate) Remove(obj);
			else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				Remove(obj);
			}
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c is Transform) { Remove(c.gameObject); return; }
				if (c is MonoBehaviour mb) Gone(mb, Live(mb.gameObject));
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go.transform, list, true);
			bool live = Live(go);
			foreach (MonoBehaviour mb in list) Gone(mb, live && mb.gameObject.activeInHierarchy);
			MarkDestroyed(go.transform);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Gone(MonoBehaviour mb, bool live)
		{
			if (mb.awoken)
			{
				if (live && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			StopCoroutines(mb, null);
			behaviours.Remove(mb);
		}

		static void MarkDestroyed(Transform t)
		{
			foreach (Transform child in t.children) MarkDestroyed(child);
			foreach (Component c in t.gameObject.components) c.destroyed = true;
			t.gameObject.destroyed = true;
			objects.Remove(t.gameObject);
		}

		internal static void Load(string name, LoadSceneMode mode) { loads.Add(new KeyValuePair<string, LoadSceneMode>(name, mode)); }

		static void ProcessLoads()
		{
			while (loads.Count > 0)
			{
				KeyValuePair<string, LoadSceneMode> load = loads[0];
				loads.RemoveAt(0);
				if (load.Value == LoadSceneMode.Single)
				{
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.asset) Remove(go);
					toDestroy.Clear();
					SceneManager.SetActive(load.Key);
				}
				building++;
				try
				{
					SceneManager.RaiseLoaded(load.Key, load.Value);
				}
				catch (Exception e)
				{
					Fail(e);
				}
				finally
				{
					building--;
				}
				FlushAwake();
			}
		}

		internal static void MakeRect(GameObject go)
		{
			Transform old = go.transform;
			if (old is RectTransform) return;
			RectTransform rt = new RectTransform();
			rt.CopyLocal(old);
			rt.parentTransform = old.parentTransform;
			rt.children.AddRange(old.children);
			foreach (Transform child in rt.children) child.parentTransform = rt;
			if (rt.parentTransform != null) rt.parentTransform.children[rt.parentTransform.children.IndexOf(old)] = rt;
			rt.owner = go;
			go.components[0] = rt;
		}

		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			int mark = pendingAwake.Count;
			building++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
			}
			finally
			{
				building--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.CopyLocal(source.transform);
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (building == 0)
			{
				List<MonoBehaviour> woken = pendingAwake.GetRange(mark, pendingAwake.Count - mark);
				pendingAwake.RemoveRange(mark, woken.Count);
				foreach (MonoBehaviour mb in woken)
					if (Live(mb.gameObject)) Wake(mb);
			}
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			if (source.transform is RectTransform) MakeRect(copy);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component added = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(added);
				map[c] = added;
			}
			foreach (Component c in source.components)
				if (!(c is Transform)) Added((Component)map[c]);
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
				childCopy.transform.CopyLocal(child);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// Unity's serializer deep-copies values of [Serializable] classes and skips types it
		/// cannot serialize, such as dictionaries. Here other reference values are shared between
		/// the original and the clone, and generic dictionaries are copied shallowly.
		/// </summary>
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null) { Object mapped; return map.TryGetValue(obj, out mapped) ? mapped : obj; }
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value is IDictionary dict && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), dict);
			return value;
		}
	}
}
