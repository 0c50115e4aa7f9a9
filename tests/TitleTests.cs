// The start and the title (jobs J1-J4 and J6 of JOBS.md): portal preloader, title start-up, menu
// navigation, audio options, exit prompt; then the rules they rest on (page address, saved values,
// Escape while a screen is open, the touch tap).
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test starts a scene with Play.Start and drives it with Play.Do steps. It then checks the
/// result through Play.Log, the shown objects and GeneralScript's fields. A second Play.Start
/// inside a test begins a fresh run, and passing the same prefs file carries its saved values
/// across.
/// </summary>
public class TitleTests
{
	/// <summary>
	/// The preloader test expects the Hand texture among the drawn GUI elements while the pointer
	/// rests on Play_btn, and not after a click on an empty spot.
	/// </summary>
	static bool HandDrawn() { return GUI.drawn.Exists(e => e.kind == "texture" && e.text == "Hand"); }
	/// <summary>
	/// The name changes only when a loading slide ends. For example, after tapping button_Upgrade
	/// it still reads LevelSelect while Loading(Clone) shows, and reads Upgrade one second later.
	/// </summary>
	static string Current() { return Play.General.currentInterface; }

	// The ad over the mobile title goes with its close button.
	static void CloseAd() { Play.Do("wait 3.5", "press ButonClose", "wait 1.5"); }

	/// <summary>
	/// At 7.4 s More Games is up and Play is not; 0.2 s later Play can be pointed at. More Games
	/// stays on the Preloader scene, while Play sends the host and loads Main.
	/// </summary>
	[Fact]
	public void PortalPreloaderShowsPlayLateAndSendsTheHost()
	{
		Play.Start("Preloader", url: "http://www.my-host.com:8080/play/index.html");
		Play.Do("wait 7.4");
		Assert.True(Shown("MoreGames_btn(Clone)") && !Shown("Play_btn(Clone)"));
		Play.Do("wait 0.2", "point Play_btn");
		Assert.True(HandDrawn());
		Play.Do("click 5 5");
		Assert.False(HandDrawn());
		Play.Do("tap MoreGames_btn");
		// In the outgoing link the host is escaped, so ":" becomes %3A in utm_source.
		Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='http://www.norlafen.com/?utm_source=my-host.com%3A8080&utm_medium=Norlafen-Preloader&utm_campaign="));
		Assert.Contains("[GA] Hit:NorlafenPreloader", Play.Log);
		Assert.Equal("Preloader", Application.loadedLevelName);
		Play.Do("tap Play_btn");
		Assert.Contains("[GA] Host:my-host.com:8080", Play.Log);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	// A page address without "//host/" (a local page) is sent whole.
	[Fact]
	public void PortalPageWithoutHostSendsTheWholeAddress()
	{
		// The address has no "//", so nothing is cut from it and the host is the whole string.
		Play.Start("Preloader", url: "game.html");
		Play.Do("wait 8", "tap Play_btn");
		Assert.Contains("[GA] Host:game.html", Play.Log);
	}

	/// <summary>
	/// An empty prefs file stands for a first start. Every default below must be written to it, and
	/// the start counter goes from nothing to 1.
	/// </summary>
	[Fact]
	public void TitleFirstStartWritesDefaultsAndDrivesTheCar()
	{
		string prefs = Play.PrefsFile();
		Play.Start("Main", prefs: prefs);
		Assert.Contains("[GA] EnterGame:01", Play.Log);
		Assert.Contains("[GA] LevelRestart:00", Play.Log);
		string written = string.Join("\n", File.ReadAllLines(prefs));
		// new int[31] joins to 31 zeros with 30 commas, so levelKeeper and starKeeper must each be
		// saved with 31 entries.
		string zeros = string.Join(",", new int[31]);
		foreach (string line in new[] { "totalCoinsForSpent=0", "stopFx=0", "stopMusic=0", "FirstTime=1", "caroserieUpgrade=2", "motorUpgrade=5",
			"rotiUpgrade=5", "level=1", "levelKeeper=" + zeros, "starKeeper=" + zeros, "Rated=0", "GameCompleted=0" })
			Assert.Contains(line, written);
		Assert.Equal(new Vector3(-2.268342f, 0.453996f, 1.232891f), GameObject.Find("Main Camera").transform.position);
		Assert.True(Shown("Title(Clone)") && Shown("TitleScreen(Clone)") && Shown("button_Arcade") && !Shown("button_Continue"));
		// At 2.8 s the LoadingStartGame slide is open and interfataDeschisa is set. The menu music
		// waits until the slide closes, which happens by 3.1 s.
		Play.Do("wait 2.8");
		Assert.True(Shown("LoadingStartGame(Clone)") && ButtonsManager.interfataDeschisa);
		Assert.DoesNotContain("[audio] Sounds/MenuSound plays", Play.Log);
		Play.Do("wait 0.3");
		Assert.True(!Shown("LoadingStartGame(Clone)") && !ButtonsManager.interfataDeschisa);
		Assert.Contains("[audio] Sounds/MenuSound plays", Play.Log);
		// The title car has the parts of the default levels (engine 5, body 2, wheels 5).
		Assert.True(Shown("Motor5") && !Shown("Motor4") && Shown("Caroserie2") && !Shown("Caroserie1") && Shown("RoataFL5") && !Shown("RoataFL1"));
		Transform car = GameObject.Find("MainCar").transform, cam = GameObject.Find("Main CameraAll").transform;
		Transform background = GameObject.Find("Background").transform;
		// The background holds two pieces at the start and gains a third during the 30 s drive.
		Assert.Equal(2, background.childCount);
		Play.Do("wait 30");
		Assert.True(car.position.x > 300, "the car is at " + car.position.x);
		// The camera trails the car in x by 3 + 10·sin 35°, about 3 + 5.736 = 8.736, checked to
		// two decimal places.
		Assert.Equal(car.position.x + 3 + 10 * (float)System.Math.Sin(35 * System.Math.PI / 180), cam.position.x, 2);
		Assert.Equal(3, background.childCount);
		// Restarting on the same file reads the saved count of 1 and sends 02.
		Play.Start("Main", prefs: prefs);
		Assert.Contains("[GA] EnterGame:02", Play.Log);
	}

	// Saved values win over the defaults; they choose Continue, muted music and muted clicks and
	// the audio menu's toggles. Two-digit counts are not padded.
	[Fact]
	public void SavedValuesReplaceTheDefaults()
	{
		Play.Start("Main", prefs: Play.PrefsFile("numberOfStartGame=9", "numberOfLevelRestart=12", "totalCoinsForSpent=40", "stopFx=1",
			"stopMusic=1", "FirstTime=0", "caroserieUpgrade=1", "motorUpgrade=3", "rotiUpgrade=4", "level=12", "levelKeeper=1,1,0",
			"starKeeper=3,2,0", "Rated=1", "GameCompleted=1"));
		// The start count 9 is raised to 10 and sent. The restart count 12 is sent as stored.
		Assert.Contains("[GA] EnterGame:10", Play.Log);
		Assert.Contains("[GA] LevelRestart:12", Play.Log);
		GeneralScript general = Play.General;
		ButtonsManager buttons = general.GetComponent<ButtonsManager>();
		// The expected values follow the field order on the right, from coins through
		// gameCompleted.
		Assert.Equal(new[] { 40, 1, 1, 0, 1, 3, 4, 12, 1, 1 }, new[] { general.totalCoinsForSpent, buttons.stopFx, buttons.stopMusic, general.firstTime,
			general.caroserieUpgrade, general.motorUpgrade, general.rotiUpgrade, GeneralScript.level, GeneralScript.wasRated, GeneralScript.gameCompleted });
		Assert.Equal(new[] { 1, 1, 0 }, GeneralScript.levelKeeper);
		Assert.Equal(new[] { 3, 2, 0 }, GeneralScript.starKeeper);
		Assert.True(Shown("button_Continue") && !Shown("button_Arcade"));
		Play.Do("wait 3.5");
		int plays = Play.Log.IndexOf("[audio] Sounds/MenuSound plays");
		// With stopMusic=1 the menu music still starts, and the very next log line stops it.
		Assert.True(plays > 0 && Play.Log[plays + 1] == "[audio] Sounds/MenuSound stops");
		Play.Do("tap OptionsButton");
		int click = Play.Log.IndexOf("[audio] Sounds/hitbutton plays");
		// With stopFx=1 the click sound is started and paused on the next line, rather than
		// skipped.
		Assert.Equal("[audio] Sounds/hitbutton pauses", Play.Log[click + 1]);
		Assert.True(Shown("PlayMusic") && Shown("PlayFx") && !Shown("StopMusic") && !Shown("StopFx"));
	}

	[Fact]
	public void MenuButtonsChangeTheScreenAfterTheLoadingSlide()
	{
		Play.Start("Main", prefs: Play.PrefsFile());
		Play.Do("wait 3.5", "tap button_Arcade");
		Assert.Contains("[audio] Sounds/hitbutton plays", Play.Log);
		// Right after the tap, the loading slide covers the old screen. Both show until the switch
		// one second later.
		Assert.True(Shown("Loading(Clone)") && Shown("TitleScreen(Clone)"));
		Play.Do("wait 1");
		Assert.True(Current() == "LevelSelect" && Shown("LevelSelect(Clone)") && !Shown("TitleScreen(Clone)") && !Shown("Loading(Clone)"));
		Play.Do("tap world1", "wait 1", "tap level1.1", "wait 1", "tap button_Upgrade");
		Assert.True(Shown("Loading(Clone)") && Current() == "LevelSelect");
		Play.Do("wait 1");
		Assert.True(Current() == "Upgrade" && Shown("Upgrade(Clone)") && Shown("UpgradeDecor(Clone)") && !Shown("LevelSelect(Clone)") && !Shown("Loading(Clone)"));
		Play.Do("tap button_Back", "wait 1");
		Assert.True(Current() == "LevelSelect" && Shown("level1.1(Clone)") && Shown("BackBtn(Clone)") && !Shown("Upgrade(Clone)"));
		Play.Do("wait 2", "tap BackBtn", "wait 1", "tap button_Back");
		Assert.True(Shown("Loading(Clone)"));
		Play.Do("wait 1");
		Assert.True(Current() == "TitleScreen" && Shown("TitleScreen(Clone)") && !Shown("LevelSelect(Clone)") && !Shown("Loading(Clone)"));
		// With FirstTime=0 the title offers Continue, which goes straight to Upgrade and skips
		// level select.
		Play.Start("Main", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 3.5", "tap button_Continue", "wait 1");
		Assert.True(Current() == "Upgrade" && Shown("Upgrade(Clone)") && !Shown("TitleScreen(Clone)") && !Shown("Title(Clone)"));
	}

	// Escape is Back on the level select and upgrade screens, on the phone as on PC, but not while
	// another screen (the start-up ad, the audio menu, a loading slide) is open.
	[Fact]
	public void EscapeGoesBackUnlessAScreenIsOpen()
	{
		Play.Start("Main", mobile: true, prefs: Play.PrefsFile("FirstTime=0"));
		// At one second the start-up ad is still open, so Escape must not bring up the exit
		// prompt.
		Play.Do("wait 1", "key Escape");
		Assert.False(Shown("ExitScreen(Clone)"));
		CloseAd();
		Play.Do("tap OptionsButton", "key Escape");
		Assert.False(Shown("ExitScreen(Clone)"));
		Play.Do("tap OkSound", "tap button_Continue", "wait 1");
		Assert.Equal("Upgrade", Current());
		// The second Escape comes while the first one's loading slide is open, so only one
		// LoadingAnimation may exist.
		Play.Do("key Escape", "key Escape");
		Assert.Single(Object.FindObjectsOfType(typeof(LoadingAnimation)));
		Play.Do("wait 1");
		Assert.True(Current() == "LevelSelect" && Shown("level1.1(Clone)") && !Shown("Upgrade(Clone)"));
		Play.Do("wait 2", "key Escape", "wait 1");
		Assert.True(Current() == "TitleScreen" && Shown("button_Continue") && !Shown("LevelSelect(Clone)"));
	}

	// On the phone a touch presses a button only when it ends within 30 pixels of where it began.
	[Fact]
	public void TouchPressesOnlyOnAShortTap()
	{
		Play.Start("Main", mobile: true, prefs: Play.PrefsFile());
		CloseAd();
		// Sixty pixels is past the 30-pixel limit, so the drag presses nothing and the screen
		// stays on the title.
		Play.Do("point button_Arcade", "drag 60 0", "wait 1");
		Assert.True(Current() == "TitleScreen" && !Shown("Loading(Clone)"));
		Play.Do("tap button_Arcade");
		Assert.True(Shown("Loading(Clone)"));
		Play.Do("wait 1");
		Assert.True(Current() == "LevelSelect" && Shown("LevelSelect(Clone)"));
	}

	[Fact]
	public void AudioMenuTogglesMusicAndEffects()
	{
		Play.Start("Main", prefs: Play.PrefsFile());
		// While the audio menu is open, button_Arcade does not react and the Left and Right arrows
		// are hidden.
		Play.Do("wait 3.5", "tap OptionsButton", "tap button_Arcade", "wait 1");
		Assert.True(Shown("AudioMenu(Clone)") && !Shown("Left") && !Shown("Right") && !Shown("Loading(Clone)") && Current() == "TitleScreen");
		Assert.True(Shown("StopMusic") && Shown("StopFx") && !Shown("PlayMusic") && !Shown("PlayFx"));
		Play.Do("tap StopMusic");
		Assert.Equal("[audio] Sounds/MenuSound stops", Play.Log[Play.Log.Count - 1]);
		Assert.True(Shown("PlayMusic") && !Shown("StopMusic"));
		Play.Do("tap StopFx");
		Assert.True(Shown("PlayFx") && !Shown("StopFx"));
		Assert.Equal("[audio] Sounds/hitbutton pauses", Play.Log[Play.Log.Count - 1]);
		int before = Play.Log.Count;
		Play.Do("tap PlayMusic");
		// With effects off, pressing PlayMusic still starts the click and pauses it on the next
		// line, as at start-up with stopFx=1.
		Assert.Equal(new[] { "[audio] Sounds/hitbutton plays", "[audio] Sounds/hitbutton pauses" }, Play.Log.GetRange(before, 2));
		Assert.Contains("[audio] Sounds/MenuSound plays", Play.Log.GetRange(before, Play.Log.Count - before));
		Play.Do("tap PlayFx");
		Assert.True(Shown("StopFx") && Shown("StopMusic"));
		Assert.Equal("[audio] Sounds/hitbutton plays", Play.Log[Play.Log.Count - 1]);
		Play.Do("tap OkSound");
		// OkSound closes the menu, brings back the arrows and clears interfataDeschisa.
		Assert.True(!Shown("AudioMenu(Clone)") && Shown("Left") && Shown("Right") && !ButtonsManager.interfataDeschisa);
		// The phone's touches take their own copy of these buttons.
		Play.Start("Main", mobile: true, prefs: Play.PrefsFile());
		CloseAd();
		Play.Do("tap OptionsButton", "tap StopMusic", "tap StopFx");
		Assert.True(Shown("PlayMusic") && Shown("PlayFx") && !Shown("Left"));
		Assert.Equal("[audio] Sounds/hitbutton pauses", Play.Log[Play.Log.Count - 1]);
		Assert.Contains("[audio] Sounds/MenuSound stops", Play.Log);
		Play.Do("tap PlayMusic", "tap OkSound");
		// FindLast makes the last MenuSound line win, so music must end up playing after
		// PlayMusic.
		Assert.Equal("[audio] Sounds/MenuSound plays", Play.Log.FindLast(l => l.Contains("MenuSound")));
		Assert.True(!Shown("AudioMenu(Clone)") && Shown("Left") && Shown("Right"));
	}

	[Fact]
	public void ExitPromptOnMobileTitle()
	{
		Play.Start("Main", mobile: true, prefs: Play.PrefsFile());
		CloseAd();
		Play.Do("key Escape");
		// The exit prompt hides the Left and Right arrows. No closes it and brings them back.
		Assert.True(Shown("ExitScreen(Clone)") && !Shown("Left") && !Shown("Right"));
		Play.Do("tap No");
		Assert.True(!Shown("ExitScreen(Clone)") && Shown("Left") && Shown("Right"));
		Play.Do("key Escape", "tap Yes", "wait 1");
		// Yes quits only after the one-second wait, so [Quit] must be the last line logged.
		Assert.Equal("[Quit]", Play.Log[Play.Log.Count - 1]);
	}
}
