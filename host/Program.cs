// The start: `dotnet run --project host -- [--scene NAME] [--mobile] [--prefs FILE] [--offline]
// [--url URL] [--ad-buttons]`, then one command a line on standard input (see README.md).
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Parses the options, boots and starts the game, then echoes each standard-input line as "&gt;
	/// line" before running it. It returns 2 after printing usage for any unknown option, a missing
	/// value or an unlisted scene, and 0 at end of input or after quit.
	/// </summary>
	public static int Main(string[] args)
	{
		string scene = "Preloader", prefs = null, url = Game.DefaultUrl;
		bool mobile = false, offline = false, adButtons = false;
		string[] scenes = { "Preloader", "Main", "Level1", "FbTest", "HeyzapTest", "TwitterTest" };
		for (int i = 0; i < args.Length; i++)
		{
			string option = args[i];
			if (option == "--mobile") mobile = true;
			else if (option == "--offline") offline = true;
			else if (option == "--ad-buttons") adButtons = true;
			else if (i + 1 < args.Length && option == "--scene" && Array.IndexOf(scenes, args[i + 1]) >= 0) scene = args[++i];
			else if (i + 1 < args.Length && option == "--prefs") prefs = args[++i];
			else if (i + 1 < args.Length && option == "--url") url = args[++i];
			else
			{
				Console.Error.WriteLine("usage: host [--scene " + string.Join("|", scenes) + "] [--mobile] [--prefs FILE] [--offline] [--url URL] [--ad-buttons]");
				return 2;
			}
		}
		Game.Boot(mobile, prefs, offline, url, adButtons);
		Game.Start(scene);
		string line;
		// QuitRequested is tested before the next read, so a quit command ends the loop without
		// waiting for more input.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Game.Do(line);
		}
		return 0;
	}
}
