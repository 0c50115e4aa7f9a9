// Stand-in for Unity's devices and services: input (set by the host each frame), screen, time,
// application, random numbers, resources, the one-pass GUI, PlayerPrefs in a text file, WWW
// without network, and the debug outputs. Nothing is drawn or heard: what happens is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftAlt }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum CursorMode { Auto }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		// The host sets these before each frame: keys held, mouse button 0, pointer and touches.
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseButton;
		public static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		static bool mouseBefore;
		static Vector3 pointer, pointerBefore, pointerDelta;
		internal static bool mouseSeen;

		internal static void Reset()
		{
			keys.Clear(); keysBefore.Clear(); touchList.Clear();
			mouseButton = mouseBefore = mouseSeen = false;
			pointer = pointerBefore = pointerDelta = Vector3.zero;
		}
		internal static void BeginFrame() { pointerDelta = pointer - pointerBefore; }
		internal static void EndFrame()
		{
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			mouseBefore = mouseButton;
			pointerBefore = pointer;
		}

		public static Vector3 mousePosition { get { return pointer; } set { pointer = value; mouseSeen = true; } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		/// <summary>
		/// The button name is ignored here and in GetButtonUp, so both follow mouse button 0 only,
		/// while Unity looks each name up in the Input Manager, where Fire1 is also left Ctrl by
		/// default.
		/// </summary>
		public static bool GetButtonDown(string button) { return mouseButton && !mouseBefore; }
		public static bool GetButtonUp(string button) { return !mouseButton && mouseBefore; }
		public static bool GetMouseButton(int button) { return mouseButton; }
		// Mouse axes are the pointer's move this frame, scaled as Unity's default sensitivity does.
		public static float GetAxis(string axis) { return (axis == "Mouse X" ? pointerDelta.x : axis == "Mouse Y" ? pointerDelta.y : 0) * 0.1f; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720 and 160 dpi in this stub, while Unity reports the real
		/// window and device.
		/// </summary>
		public const int width = 1280, height = 720;
		public const float dpi = 160;
		public static bool showCursor = true;
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameLength; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		// Set by the host: the page the game runs in, and whether the network is there.
		public static string absoluteURL = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		internal static void Reset()
		{
			loadedLevelName = null; loadedLevel = -1; absoluteURL = "";
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void ExternalEval(string script) { Engine.Print("[ExternalEval] " + script); }
		public static void OpenURL(string url) { Engine.Print("[OpenURL] " + url); }
		public static void Quit() { Engine.Print("[Quit]"); Engine.QuitRequested = true; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run draws the same numbers, whereas Unity seeds its generator
		/// differently on each start.
		/// </summary>
		static System.Random source = new System.Random(1);
		internal static void Reset() { source = new System.Random(1); }
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max and, for value, 1 itself are never returned, while
		/// Unity's float Range and value can return their upper bound.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
		public static float value { get { return (float)source.NextDouble(); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		internal static void Reset() { placeholders.Clear(); }
		public static Object Load(string path) { return Engine.Asset(path); }
		// Art that the project does not ship comes back as a blank placeholder named after its path.
		public static Object Load(string path, Type type)
		{
			Object asset = Engine.Asset(path);
			if (asset != null && type.IsInstanceOfType(asset)) return asset;
			if (type != typeof(AudioClip) && type != typeof(Material) && type != typeof(Texture2D)) return null;
			string key = type.Name + ":" + path;
			// Unity gives null for a missing asset, but here one placeholder per type and path is
			// made and then returned on every later load.
			if (!placeholders.TryGetValue(key, out asset))
			{
				asset = type == typeof(AudioClip) ? new AudioClip() : type == typeof(Material) ? (Object)new Material(path) : new Texture2D(1, 1);
				asset.name = path;
				placeholders[key] = asset;
			}
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Does nothing here, while Unity frees unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class GUI
	{
		public class Element
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + " \"" + text + "\" at " + rect; }
		}

		// What the last OnGUI pass drew; the host prints it and clicks it.
		public static List<Element> drawn = new List<Element>();
		// Text the host typed, taken by the focused text field on the next pass.
		public static string typed = "";
		static Vector2? click;
		static Rect? focus;

		internal static void Reset() { drawn = new List<Element>(); typed = ""; click = null; focus = null; }
		internal static void BeginPass()
		{
			drawn = new List<Element>();
			click = Input.GetButtonUp("Fire1") ? new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) : (Vector2?)null;
		}
		public static bool hasFocus { get { return focus.HasValue; } }
		static void Add(string kind, Rect rect, string text) { drawn.Add(new Element { kind = kind, rect = rect, text = text }); }
		static bool Clicked(Rect rect) { return click.HasValue && rect.Contains(click.Value); }

		public static bool Button(Rect position, string text) { Add("button", position, text); return Clicked(position); }
		public static void Label(Rect position, string text) { Add("label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Add("texture", position, image != null ? image.name : "null"); }
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Clicked(position)) focus = position;
			if (focus.HasValue && focus.Value.Equals(position) && typed.Length > 0)
			{
				text += typed;
				typed = "";
				if (text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			Add("field", position, text);
			return text;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Reset() { values.Clear(); file = null; }
		// The host names the file; each change rewrites it, one key=value line each.
		public static void Open(string path)
		{
			values.Clear();
			file = path;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int at = line.IndexOf('=');
				if (at > 0) values[line.Substring(0, at)] = line.Substring(at + 1);
			}
		}
		static void Write()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key) { string s; return values.TryGetValue(key, out s) ? s : ""; }
		/// <summary>
		/// Each set rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { values[key] = value; Write(); }
	}

	public class WWW
	{
		public readonly byte[] bytes = new byte[0];
		/// <summary>
		/// Always a blank 1 by 1 texture, even when a file is read, whereas Unity decodes a
		/// downloaded PNG or JPEG into it.
		/// </summary>
		public readonly Texture2D texture = new Texture2D(1, 1);

		// No network here: a file:// address is read, any other ends at once with nothing read.
		public WWW(string url)
		{
			texture.name = url;
			if (!url.StartsWith("file://")) return;
			try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
			catch (Exception) { }
		}
		public bool isDone { get { return true; } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { Engine.Print("[cursor] " + (texture != null ? texture.name : "default")); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
