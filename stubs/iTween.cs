// Stand-in for the iTween tweening library: a small working tween written from the game's calls.
// MoveTo / ScaleTo / RotateTo move a value from where it is to the target over "time" seconds of
// scaled time with one of the five eases; "pingPong" loops; "oncomplete" is sent at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeOutBack, easeInBack }
	public enum LoopType { none, pingPong }

	string kind;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	LoopType loop;
	bool isLocal;
	string oncomplete;
	object oncompleteparams;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
		{
			if (!(c is iTween)) continue;
			((iTween)c).enabled = false;
			Destroy(c);
		}
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		Dictionary<string, object> keys = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		// Only the keys read below take effect. Others, such as delay or speed, are ignored here,
		// though real iTween honours them.
		foreach (DictionaryEntry entry in args) keys[(string)entry.Key] = entry.Value;
		// The new tween runs beside any tween already on the object, whereas real iTween ends an
		// older tween of the same kind when a new one starts.
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.isLocal = keys.ContainsKey("isLocal") && (bool)keys["isLocal"];
		tween.duration = keys.ContainsKey("time") ? Convert.ToSingle(keys["time"]) : 1f;
		// With no easeType this stub eases linearly, whereas real iTween's default is easeOutExpo.
		tween.ease = keys.ContainsKey("easeType") ? (EaseType)keys["easeType"] : EaseType.linear;
		tween.loop = keys.ContainsKey("loopType") ? (LoopType)keys["loopType"] : LoopType.none;
		tween.oncomplete = keys.ContainsKey("oncomplete") ? (string)keys["oncomplete"] : null;
		tween.oncompleteparams = keys.ContainsKey("oncompleteparams") ? keys["oncompleteparams"] : null;
		tween.oncompletetarget = keys.ContainsKey("oncompletetarget") ? (GameObject)keys["oncompletetarget"] : target;
		tween.from = tween.Current();
		Vector3 goal = tween.from;
		string whole = kind == "move" ? "position" : (kind == "scale" ? "scale" : "rotation");
		if (keys.ContainsKey(whole)) goal = (Vector3)keys[whole];
		if (keys.ContainsKey("x")) goal.x = Convert.ToSingle(keys["x"]);
		if (keys.ContainsKey("y")) goal.y = Convert.ToSingle(keys["y"]);
		if (keys.ContainsKey("z")) goal.z = Convert.ToSingle(keys["z"]);
		if (kind == "rotate")
			goal = new Vector3(Nearest(tween.from.x, goal.x), Nearest(tween.from.y, goal.y), Nearest(tween.from.z, goal.z));
		tween.to = goal;
	}

	static float Nearest(float start, float end)
	{
		float delta = (end - start) % 360f;
		if (delta > 180f) delta -= 360f;
		if (delta < -180f) delta += 360f;
		return start + delta;
	}

	Vector3 Current()
	{
		if (kind == "scale") return transform.localScale;
		if (kind == "move") return isLocal ? transform.localPosition : transform.position;
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Apply(Vector3 value)
	{
		if (kind == "scale") transform.localScale = value;
		else if (kind == "move") { if (isLocal) transform.localPosition = value; else transform.position = value; }
		else if (isLocal) transform.localEulerAngles = value;
		else transform.eulerAngles = value;
	}

	static float Ease(EaseType type, float p)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeInSine: return 1f - (float)Math.Cos(p * Math.PI / 2);
			case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
			case EaseType.easeInBack: return p * p * ((s + 1f) * p - s);
			case EaseType.easeOutBack: p -= 1f; return p * p * ((s + 1f) * p + s) + 1f;
			default: return p;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(Vector3.LerpUnclamped(from, to, Ease(ease, p)));
		if (p < 1f) return;
		if (loop == LoopType.pingPong)
		{
			Vector3 back = from;
			from = to;
			to = back;
			elapsed = 0f;
			return;
		}
		Destroy(this);
		enabled = false;
		if (oncomplete != null && oncompletetarget != null) oncompletetarget.SendMessage(oncomplete, oncompleteparams);
	}
}
