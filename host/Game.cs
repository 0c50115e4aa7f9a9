// The host's part of the engine: project settings, the start, and the typed commands that play
// the game (each runs frames through the engine stand-in). The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Game
{
	public const string DefaultUrl = "http://www.example.com/game/index.html";
	public static bool mobile, adButtons;

	// A fresh engine with the project's settings, scenes and prefabs.
	public static void Boot(bool isMobile = false, string prefsFile = null, bool offline = false, string url = DefaultUrl, bool showAdButtons = false)
	{
		Engine.Reset();
		mobile = isMobile;
		adButtons = showAdButtons;
		GeneralScript.isPc = !isMobile;
		string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Controls" };
		layers.CopyTo(LayerMask.names, 0);
		LayerMask.names[Build.Buttons] = "ButoaneInterfete";
		LayerMask.names[Build.HoverButtons] = "ButoaneHover";
		if (prefsFile != null) PlayerPrefs.Open(prefsFile);
		Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.absoluteURL = url;
		Menus.Register();
		Race.Register();
		DebugScenes.Register();
	}

	// Starts at a scene and shows its first frame; the race comes after "Main", as a player gets
	// there: on the phone the start-up ad is closed first, once its close button shows.
	public static void Start(string scene = "Preloader")
	{
		bool afterMain = scene == "Level1";
		Engine.LoadScene(afterMain ? "Main" : scene);
		Engine.Frame();
		if (!afterMain) return;
		if (mobile)
		{
			Engine.Run(1.2f);
			Press("ButonClose");
		}
		// The screen the player leaves from: the upgrade screen's Start.
		GameObject.Find("GeneralScript").GetComponent<GeneralScript>().currentInterface = "Upgrade";
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		string[] args = arg.Split(' ');
		switch (words[0])
		{
			case "wait": Engine.Run(Number(arg)); break;
			case "tap": Vector3 p; if (Spot(arg, out p)) Click(p); break;
			case "point": if (Spot(arg, out p)) { Input.mousePosition = p; Engine.Run(2 * Engine.FrameLength); } break;
			case "click": Click(new Vector3(Number(args[0]), Screen.height - Number(args[1]), 0)); break;
			case "press": Press(arg); break;
			case "type": Type(arg); break;
			case "key": Hold(arg, Engine.FrameLength); break;
			case "hold": Hold(arg.Substring(0, arg.LastIndexOf(' ')), Number(args[args.Length - 1])); break;
			case "drag": Drag(Number(args[0]), Number(args[1])); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); Engine.Paused = true; break;
			case "resume": Engine.Paused = false; Engine.Broadcast("OnApplicationPause", false); Engine.Frame(); break;
			case "look": Look(); break;
			case "quit": Engine.QuitRequested = true; break;
			default: Engine.Print("! unknown command: " + words[0]); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The screen point of an active object's collider (or of the object), as the main camera sees it;
	// a prefab's copy answers to its prefab's name too. A frame runs first, so what the last command
	// turned on has placed itself (its Start) before the aim is taken.
	static bool Spot(string name, out Vector3 p)
	{
		p = Vector3.zero;
		Engine.Frame();
		GameObject go = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
		Camera cam = Camera.main;
		if (go == null || cam == null)
		{
			Engine.Print(go == null ? "! no active object " + name : "! no camera");
			return false;
		}
		Collider c = go.GetComponent<Collider>();
		p = cam.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
		if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
		{
			Engine.Print("! " + name + " is not on screen");
			return false;
		}
		p.z = 0;
		return true;
	}

	// On the phone a finger touches; a tap also drives mouse button 0, as in Unity.
	static void Touch(Vector3 p, TouchPhase phase, Vector2 delta)
	{
		Input.touchList.Clear();
		if (mobile) Input.touchList.Add(new UnityEngine.Touch { position = p, phase = phase, deltaPosition = delta });
	}

	// A mouse moves to the spot before it presses, so the move is no drag (Mouse X/Y while held).
	static void Click(Vector3 p)
	{
		if (!mobile && Input.mousePosition != p) { Input.mousePosition = p; Engine.Frame(); }
		Input.mousePosition = p;
		Input.mouseButton = true;
		Touch(p, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		Release(p);
	}

	static void Release(Vector3 p)
	{
		Input.mouseButton = false;
		Touch(p, TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
		Input.touchList.Clear();
	}

	// A key held for a while, or a finger (mouse button) held on an object.
	static void Hold(string name, float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameLength));
		KeyCode key;
		if (Enum.TryParse(name, out key))
		{
			Input.keys.Add(key);
			for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
			Input.keys.Remove(key);
			Engine.Frame();
			return;
		}
		Vector3 p;
		if (!Spot(name, out p)) return;
		Input.mousePosition = p;
		Input.mouseButton = true;
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			Touch(p, i == 0 ? TouchPhase.Began : TouchPhase.Stationary, Vector2.zero);
			Engine.Frame();
		}
		Release(p);
	}

	static void Drag(float dx, float dy)
	{
		Vector3 p = Input.mousePosition, step = new Vector3(dx / 10, dy / 10, 0);
		Input.mouseButton = true;
		Touch(p, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		for (int i = 0; i < 10; i++)
		{
			p += step;
			Input.mousePosition = p;
			Touch(p, TouchPhase.Moved, step);
			Engine.Frame();
		}
		Release(p);
	}

	// Clicks the GUI element drawn with that text (a button, or a texture by its name).
	static void Press(string label)
	{
		GUI.Element found = GUI.drawn.Find(e => e.kind == "button" && Says(e, label)) ?? GUI.drawn.Find(e => Says(e, label));
		if (found == null) Engine.Print("! nothing drawn as " + label);
		else ClickGui(found.rect);
	}

	// GUI rects count y from the top, the mouse from the bottom.
	static void ClickGui(Rect rect) { Click(new Vector3(rect.center.x, Screen.height - rect.center.y, 0)); }

	// A label on two lines is typed with a space for the line break.
	static bool Says(GUI.Element e, string label) { return e.text != null && e.text.Replace('\n', ' ') == label; }

	// Types into the focused text field; with none focused, the first one drawn is clicked first.
	static void Type(string text)
	{
		GUI.Element field = GUI.drawn.Find(e => e.kind == "field");
		if (!GUI.hasFocus && field != null) ClickGui(field.rect);
		GUI.typed = text;
		Engine.Frame();
	}

	static void Look()
	{
		Engine.Print("scene " + Application.loadedLevelName);
		List<string> names = new List<string>();
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			if (c.enabled && c.gameObject.layer != Build.IgnoreRaycast && !names.Contains(c.name)) names.Add(c.name);
		Engine.Print("objects: " + string.Join(", ", names));
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) Engine.Print("text " + t.name + ": " + t.text);
		foreach (GUI.Element e in GUI.drawn) Engine.Print("gui " + e.ToString().Replace("\n", "\n    "));
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
			if (a.isPlaying) Engine.Print("audio " + a.clip.name + (a.loop ? " (loop)" : ""));
	}
}
