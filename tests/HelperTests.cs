// J19-J23: web links, pointer feedback, layout, cameras/scenery/timing and the GAF data, played
// through the host from the scenes and prefabs that hold them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.5f, "expected " + expected + ", got " + actual);
	}

	static Vector3 OnScreen(string name)
	{
		return Play.Find<Camera>("Main Camera").WorldToScreenPoint(GameObject.Find(name).transform.position);
	}

	static GUI.Element Hand() { return GUI.drawn.Find(e => e.kind == "texture" && e.text == "Hand"); }

	// A finger landing on, resting on or leaving an object for one frame (a host tap lifts it at once).
	static void Finger(string name, TouchPhase phase)
	{
		Input.touchList.Clear();
		Input.touchList.Add(new Touch { position = OnScreen(name), phase = phase });
		Engine.Frame();
	}

	// J19: every web link on PC, from the screen that shows it, carries the page's domain and sends its event.
	[Fact]
	public void WebLinksOnPcOpenTheirPagesWithThePageDomain()
	{
		Play.Start("Main");
		Play.Do("wait 4", "tap FacebookBtn", "tap TwitterBtn", "tap MoreGamesTitle", "tap GooglePlay", "tap NorlafenLogo",
			"tap button_Arcade", "wait 2", "tap MoreGamesLevelSelect", "tap world1", "wait 1", "tap level1.1", "wait 1",
			"tap button_Upgrade", "wait 2", "tap MoreGamesUpgrades", "tap play_Start", "wait 3",
			"tap CloseIntro", "wait 5", "hold UpArrow 1", "tap Pause", "wait 1", "tap MoreGamesInGame");
		Assert.Contains("[ExternalEval] parent.location.href='https://www.facebook.com/NorlafenGames'", Play.Log);
		Assert.Contains("[GA] Facebook:Title", Play.Log);
		Assert.Contains("[ExternalEval] parent.location.href='https://twitter.com/mTorleVik'", Play.Log);
		Assert.Contains("[GA] Twitter:Title", Play.Log);
		Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='https://play.google.com/store/apps/details?id="));
		Assert.Contains("[GA] Hit:Google Play", Play.Log);
		Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='http://www.norlafen.com/?utm_source=example.org&utm_medium=Logo&utm_campaign="));
		foreach (string screen in new string[] { "Title", "LevelSelect", "Upgrades", "InGame" })
		{
			Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='http://www.norlafen.example/?utm_source=example.org&utm_medium=MoreGames-" + screen + "&utm_campaign="));
			Assert.Contains("[GA] MoreGames:" + screen, Play.Log);
		}

		// A page address with no host part is sent whole, escaped.
		Play.Start("Main", url: "games/race&win.html");
		Play.Do("wait 4", "tap MoreGamesTitle", "tap NorlafenLogo");
		Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='http://www.norlafen.example/?utm_source=games%2Frace%26win.html&utm_medium=MoreGames-Title&utm_campaign="));
		Assert.Contains(Play.Log, l => l.StartsWith("[ExternalEval] parent.location.href='http://www.norlafen.com/?utm_source=games%2Frace%26win.html&utm_medium=Logo&utm_campaign="));
	}

	// J20 on PC: the hand follows the mouse over the pointer buttons and goes when it leaves, the
	// pointed hover icon shrinks, the cursor manager sets each cursor once, and a click shows the
	// pressed sprite.
	[Fact]
	public void PointerFeedbackOnPc()
	{
		Play.Start("Main", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 4", "point button_Continue", "wait 0.1");
		Vector3 mouse = Input.mousePosition;
		GUI.Element hand = Hand();
		Assert.NotNull(hand);
		Assert.Equal(new float[] { mouse.x, 720 - mouse.y, 25, 25 }, new float[] { hand.rect.x, hand.rect.y, hand.rect.width, hand.rect.height });
		Play.Do("point MoreGamesTitle", "wait 0.1");
		mouse = Input.mousePosition;
		hand = Assert.Single(GUI.drawn.FindAll(e => e.text == "Hand"));
		Assert.Equal(new float[] { mouse.x, 720 - mouse.y, 16, 16 }, new float[] { hand.rect.x, hand.rect.y, hand.rect.width, hand.rect.height });
		Play.Do("point OptionsIcon", "wait 0.1");
		Assert.Null(Hand());
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), GameObject.Find("OptionsIcon").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("StatsIcon").transform.localScale);
		Play.Do("point FacebookBtn");
		Assert.Equal(Vector3.one, GameObject.Find("OptionsIcon").transform.localScale);

		CursorManager cursors = Play.Find<CursorManager>("CursorManager");
		cursors.SetHoverCursor();
		cursors.SetHoverCursor();
		cursors.SetDefaultCursor();
		cursors.SetDefaultCursor();
		Assert.Equal(new string[] { "[cursor] CursorDefault", "[cursor] CursorHover", "[cursor] CursorDefault" }, Play.Log.FindAll(l => l.StartsWith("[cursor]")));
		Play.Do("tap button_Continue", "wait 2", "tap GetFreeCoins");
		Assert.Equal("FreeCoinsDown", Play.Find<SpriteRenderer>("GetFreeCoins").sprite.name);
	}

	// J20 on the phone: a finger on a hover icon shrinks it until it lifts; a finger on the free
	// coins button shows its pressed sprite until it is gone.
	[Fact]
	public void PressFeedbackOnMobile()
	{
		Play.Start("Main", mobile: true, prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 2");
		Finger("StatsIcon", TouchPhase.Began);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), GameObject.Find("StatsIcon").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("OptionsIcon").transform.localScale);
		Finger("StatsIcon", TouchPhase.Stationary);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), GameObject.Find("StatsIcon").transform.localScale);
		Finger("GooglePlay", TouchPhase.Ended);
		Assert.Equal(Vector3.one, GameObject.Find("StatsIcon").transform.localScale);

		Play.Do("press ButonClose", "wait 1", "tap button_Continue", "wait 2");
		SpriteRenderer coins = Play.Find<SpriteRenderer>("GetFreeCoins");
		Finger("GetFreeCoins", TouchPhase.Began);
		Assert.Equal("FreeCoinsDown", coins.sprite.name);
		Finger("Engine", TouchPhase.Moved);
		Assert.Equal("FreeCoinsUp", coins.sprite.name);
		Finger("GetFreeCoins", TouchPhase.Moved);
		Assert.Equal("FreeCoinsDown", coins.sprite.name);
		Input.touchList.Clear();
		Play.Do("wait 0.1");
		Assert.Equal("FreeCoinsUp", coins.sprite.name);
	}

	// J21: the corner groups, the HUD panels and the pause menu's sound corner sit where their flags
	// and offsets put them on a 1280x720 screen, and the title scales by the aspect.
	[Fact]
	public void LayoutPinsCornersAndScalesByAspect()
	{
		Play.Start("Main");
		Near(new Vector3(0, 0, 1), OnScreen("Left"));
		Near(new Vector3(1280, 0, 1), OnScreen("Right"));
		Assert.Equal(new Vector3(1.01f, 1, 1), GameObject.Find("Title(Clone)").transform.localScale);

		Play.Start("Level1", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 5", "hold UpArrow 1");
		// 20 px from the top corners; the panel's half size is its screen size scaled by its x and y
		// scale (0.3, 0.08).
		Vector3 left = OnScreen("DistancePanel"), right = OnScreen("DamagePanel");
		Assert.InRange(left.x, 20 + 27, 20 + 29);
		Assert.InRange(left.y, 700 - 2.5f, 700 - 1.5f);
		Near(new Vector3(1280 - left.x, left.y, 1), right);
		Play.Do("tap Pause", "wait 0.1");
		Near(new Vector3(1280, 720, 0.4f), OnScreen("SoundCorner"));
		GameObject.Find("SoundCorner").transform.localPosition = Vector3.zero;
		Play.Do("wait 0.1");
		Near(new Vector3(1280, 720, 0.4f), OnScreen("SoundCorner"));

		// Set for the bottom corners, the panels stand as far inside the screen from below.
		Play.Start("Level1", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Find<HudPanelRightScript>("DistancePanel").positions = HudPanelRightScript.Pozitii.JosStanga;
		Play.Find<HudPanelRightScript>("DamagePanel").positions = HudPanelRightScript.Pozitii.JosDreapta;
		Play.Do("wait 0.1");
		Near(new Vector3(left.x, 720 - left.y, 1), OnScreen("DistancePanel"));
		Near(new Vector3(right.x, 720 - right.y, 1), OnScreen("DamagePanel"));
	}

	// J22: the race's scenery (trees, spinning coins, smoke force, the kept cursor manager, no
	// gizmos in play) and the menu camera that swings around "target" after a paused race.
	[Fact]
	public void SceneryAndMenuCameraMove()
	{
		Play.Start("Level1", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 1");
		HashSet<float> yaws = new HashSet<float>();
		for (int i = 1; i <= 3; i++)
		{
			Vector3 tree = GameObject.Find("Tree" + i).transform.localEulerAngles;
			Assert.Equal(270, tree.x, 3);
			Assert.Equal(Mathf.Round(tree.y), tree.y, 3);
			yaws.Add(tree.y);
		}
		Assert.Equal(3, yaws.Count);
		Transform coin = GameObject.Find("Coin(Clone)").transform;
		float yaw = coin.eulerAngles.y;
		Play.Do("wait 1");
		Assert.InRange((coin.eulerAngles.y - yaw + 360) % 360, 80, 150);
		Assert.Equal(new Vector3(0.5f, 0, 0), Play.Find<ConstantForce>("Smoke").force);
		Assert.Single(Object.FindObjectsOfType(typeof(CursorManager)));
		Gizmos.color = Color.red;
		Play.Find<ViewPointBehaviour>("ViewPoint").OnDrawGizmos();
		Assert.Equal(Color.red, Gizmos.color);

		Play.Do("wait 4", "hold UpArrow 1", "tap Pause", "tap MainMenu", "wait 3");
		Assert.Equal("Interfaces", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Transform cam = GameObject.Find("BackgroundCamera").transform, target = GameObject.Find("target").transform;
		float distance = (target.position - cam.position).magnitude, least = 360, most = 0;
		for (int i = 0; i < 60; i++)
		{
			Play.Do("wait 0.5");
			Near((target.position - cam.position).normalized, cam.forward);
			Assert.Equal(distance, (target.position - cam.position).magnitude, 2);
			float y = (cam.eulerAngles.y + 180) % 360 - 180;
			least = System.Math.Min(least, y);
			most = System.Math.Max(most, y);
		}
		Assert.InRange(least, -16, -13);
		Assert.InRange(most, 28, 31);
	}

	// J22: the frame rate averaged over half-second spans, and the race timer's countdown, elapsed
	// time, pause, clamp, stop and mm:ss format.
	[Fact]
	public void FrameRateAndRaceTimer()
	{
		Play.Start("Level1", prefs: Play.PrefsFile("FirstTime=0"));
		Play.Do("wait 1");
		Assert.Equal(30, HUDFPS.fps, 2);
		Assert.Equal("30.00 FPS", HUDFPS.displayFPS);

		TimeManager timer = Play.Find<TimeManager>("LevelManager");
		timer.StartTimer(10);
		Play.Do("wait 1");
		Assert.Equal(10, timer.GetFloatTime(), 3);
		timer.ResumeTimer();
		Play.Do("wait 2");
		Assert.Equal(8, timer.GetFloatTime(), 2);
		Assert.Equal(2, timer.GetFloatTimeUp(), 2);
		Assert.Equal("00:07", timer.GetFormatedTime());
		timer.PauseTimer();
		Play.Do("wait 1");
		Assert.Equal(8, timer.GetFloatTime(), 2);
		timer.ResumeTimer();
		timer.UpdateTime(5);
		Assert.Equal(13, timer.GetFloatTime(), 2);
		timer.UpdateTime(-20);
		Assert.Equal(0, timer.GetFloatTime());
		Play.Do("wait 1.5");
		timer.StopTimer();
		Play.Do("wait 1");
		Assert.Equal(-1.5, timer.GetFloatTime(), 2);
		Assert.Equal("00:03", timer.GetFormatedTimeUp());
		Assert.Equal("02:05", timer.GetFormatedTime(3725));
		Assert.Equal("01:01", timer.GetFormatedTimeUp(61));
	}

	// J23: an action keeps its kind and parameters; an atlas its scale, its maps and null for unknown ids.
	[Fact]
	public void GafDataKeepsActionsAndAtlasLookups()
	{
		GAFActionData action = new GAFActionData(GAFActionData.ActionType.GotoAndPlay);
		action.parameters.Add("intro");
		Assert.Equal(GAFActionData.ActionType.GotoAndPlay, action.type);
		Assert.Equal(new string[] { "intro" }, action.parameters);

		GAFTexturesData textures = new GAFTexturesData();
		GAFAtlasElementData element = new GAFAtlasElementData();
		Dictionary<uint, GAFTexturesData> atlases = new Dictionary<uint, GAFTexturesData> { { 1, textures } };
		GAFAtlasData atlas = new GAFAtlasData(0.5f, atlases, new Dictionary<uint, GAFAtlasElementData> { { 7, element } });
		Assert.Equal(0.5f, atlas.scale);
		Assert.Same(textures, atlas.getAtlas(1));
		Assert.Null(atlas.getAtlas(2));
		Assert.Same(element, atlas.getElement(7));
		Assert.Null(atlas.getElement(1));
		Assert.Same(atlases, atlas.texturesData);
	}
}
