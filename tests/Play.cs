// Test helper: a fresh game (engine, scenes, and the scripts' statics as they were at first load),
// driven by the host's own commands, with what it prints collected.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static List<string> Log = new List<string>();
	static Dictionary<FieldInfo, object> statics;

	// Boots the host as `dotnet run --project host` would with those options, and starts the scene.
	public static List<string> Start(string scene, bool mobile = false, string prefs = null, bool offline = false, string url = "http://www.example.org/games/page.html", bool adButtons = false)
	{
		RestoreStatics();
		Game.Boot(mobile, prefs, offline, url, adButtons);
		Log = new List<string>();
		Engine.Output = Log.Add;
		Game.Start(scene);
		return Log;
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Game.Do(c);
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active " + name);
		return go.GetComponent<T>();
	}

	public static GeneralScript General { get { return Find<GeneralScript>("GeneralScript"); } }

	public static bool Printed(string line) { return Log.Contains(line); }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static void NoException() { Assert.DoesNotContain(Log, l => l.StartsWith("Exception")); }

	public static string PrefsFile(params string[] lines)
	{
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllLines(file, lines);
		return file;
	}

	// The game's and the stand-ins' statics go back to their first values before each game.
	static void RestoreStatics()
	{
		bool first = statics == null;
		if (first) statics = new Dictionary<FieldInfo, object>();
		foreach (Type type in typeof(GeneralScript).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly || type.IsGenericTypeDefinition) continue;
				if (first) statics[f] = Copy(f.GetValue(null));
				else f.SetValue(null, Copy(statics[f]));
			}
	}

	static object Copy(object value) { return value is Array ? ((Array)value).Clone() : value; }
}
