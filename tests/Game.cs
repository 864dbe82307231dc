// Test helper: each test plays a fresh game, as a new run of the program would. The engine is
// reset by the example's Host.Install; the scripts' static fields go back to their first values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>A fresh game at the main menu, with the console captured in Log.</summary>
	public static void Start()
	{
		Fresh();
		Host.Start();
		Engine.Seconds(1f);
	}

	/// <summary>A fresh game with nothing loaded yet.</summary>
	public static void Fresh()
	{
		RestoreStatics();
		log = new StringWriter();
		Console.SetOut(log);
		Host.Install();
	}

	static StringWriter log = new StringWriter();

	public static string Log { get { return log.ToString(); } }

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	/// <summary>The game's scripts threw nothing.</summary>
	public static void NoErrors()
	{
		Assert.True(Engine.Errors.Count == 0, Engine.Errors.Count > 0 ? Engine.Errors[0].ToString() : "");
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public static GameObject Named(string name) { return GameObject.Find(name); }

	static void RestoreStatics()
	{
		List<Type> types = new List<Type>();
		types.AddRange(typeof(GameManager).Assembly.GetTypes());
		types.AddRange(typeof(LiveScript).Assembly.GetTypes());
		foreach (Type t in typeof(Engine).Assembly.GetTypes())
			if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) types.Add(t);
		bool first = firstValues == null;
		if (first) firstValues = new Dictionary<FieldInfo, object>();
		foreach (Type t in types)
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				if (first) firstValues[f] = Copy(f.GetValue(null));
				if (firstValues.ContainsKey(f)) f.SetValue(null, Copy(firstValues[f]));
			}
		}
		UM_InAppPurchaseManager.Client = new UM_InAppClient();
	}

	static object Copy(object value)
	{
		if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}
