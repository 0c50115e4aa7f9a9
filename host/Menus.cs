// The menu scenes (0 the portal preloader, 1 "Main", 2 "Interfaces") and the prefabs the menus
// load, with the objects, names, colliders and inspector values the scripts look for. Art is blank.
using UnityEngine;

static class Menus
{
	/// <summary>
	/// Gives the engine one builder per scene name and one per prefab name; a prefab builder fills
	/// in the root object it is handed.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Preloader", () =>
		{
			// The preloader's camera stands 10 units back and is tagged MainCamera, so
			// Camera.main, which Game.Spot aims with, finds it.
			GameObject cam = Build.Obj("NorlafenCamera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			Build.Obj("GameManager_Norlafen", null).AddComponent<GameManager_Norlafen>().GoToSceneName = "Main";
		});
		Engine.RegisterScene("Main", () =>
		{
			// The name matters: Game.Start looks up "GeneralScript" by name to set the screen the
			// race is left from.
			GameObject general = new GameObject("GeneralScript");
			general.AddComponent<GeneralScript>();
			general.AddComponent<SoundManager>();
			general.AddComponent<ButtonsManager>();
			general.AddComponent<FbFunctions>();
			general.AddComponent<FbEvents>();
			general.AddComponent<CustomTween>();
			GameObject cursors = new GameObject("CursorManager");
			cursors.AddComponent<dontDestroy>();
			CursorManager cm = cursors.AddComponent<CursorManager>();
			cm.defaultCursor = Build.Picture("CursorDefault");
			cm.hoverCursor = Build.Picture("CursorHover");
			// The ad manager exists only on the phone. Its loading time of 1 is shorter than the
			// 1.2 s Game.Start runs before it presses ButonClose.
			if (Game.mobile)
			{
				AdvertisementManager ads = new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>();
				ads.progressBackground = Build.Picture("ProgressBackground");
				ads.progressForground = Build.Picture("ProgressForeground");
				ads.NoInternetPicture = Build.Picture("NoInternetPicture");
				ads.ButonClose = Build.Picture("ButonClose");
				ads.loadingTime = 1;
				// Comes from the --ad-buttons option through Game.adButtons.
				ads.showGuiButtons = Game.adButtons;
			}
			Interfaces();
		});
		Engine.RegisterScene("Interfaces", Interfaces);

		Engine.RegisterAsset("Hand", Build.Picture("Hand"));
		Engine.RegisterPrefab("NorlafenPreloader", root => root.AddComponent<MeshRenderer>());
		// The two preloader buttons differ only in height: Play at y -2, More Games at y -3.5.
		Engine.RegisterPrefab("Play_btn", root => PreloaderButton(root, -2));
		Engine.RegisterPrefab("MoreGames_btn", root => PreloaderButton(root, -3.5f));
		Engine.RegisterPrefab("LoadingStartGame", root => { root.AddComponent<MeshRenderer>(); root.AddComponent<DestroyLoading>(); });
		Engine.RegisterPrefab("Title", root => { root.AddComponent<MeshRenderer>(); root.AddComponent<ScaleInterfata>(); });
		Engine.RegisterPrefab("Mesh_HighLands", root => root.AddComponent<MeshRenderer>());
		Engine.RegisterPrefab("TitleScreen", TitleScreen);
		Engine.RegisterPrefab("Loading", root =>
		{
			root.AddComponent<LoadingAnimation>();
			Build.Obj("stanga", root, -10, 0, 0.5f).AddComponent<MeshRenderer>();
			// A 16 by 9 box 0.2 deep on the buttons layer covers the view while loading.
			Build.Box("loading", root, 0, 0, 0, 16, 9, Build.Buttons, 0.2f);
		});
		// Its backdrop stands well behind the buttons: under the race camera's turn, the buttons
		// left of centre stand further away than the box, which does not turn with them.
		Engine.RegisterPrefab("AudioMenu", root =>
		{
			Backdrop(root, 0.1f, 2.4f, 1.4f);
			// StopMusic and PlayMusic share one spot, as do StopFx and PlayFx; each is 0.1 by
			// 0.05.
			Build.Box("StopMusic", root, -0.1f, 0.04f, 0, 0.1f, 0.05f);
			Build.Box("PlayMusic", root, -0.1f, 0.04f, 0, 0.1f, 0.05f);
			Build.Box("StopFx", root, 0.1f, 0.04f, 0, 0.1f, 0.05f);
			Build.Box("PlayFx", root, 0.1f, 0.04f, 0, 0.1f, 0.05f);
			Build.Box("OkSound", root, 0, -0.08f, 0, 0.1f, 0.05f);
		});
		Engine.RegisterPrefab("StatsMenu", root =>
		{
			// The backdrop is 0.02 behind the buttons at z 0, so a tap on a button meets the
			// button first.
			Backdrop(root, 0.02f, 2.4f, 1.4f);
			Build.Label("StatsTitle", root, 0, 0.1f, 0, "Stats");
			Build.Box("ShareStats", root, -0.1f, -0.08f, 0, 0.1f, 0.05f);
			Build.Box("OkStats", root, 0.1f, -0.08f, 0, 0.1f, 0.05f);
		});
		// One unit in front of the camera, as the title's buttons: its own stand a little nearer.
		Engine.RegisterPrefab("ExitScreen", root =>
		{
			Backdrop(root, -0.05f, 2.4f, 1.4f);
			Build.Label("ExitQuestion", root, 0, 0.1f, -0.1f, "Quit the game?");
			Build.Box("Yes", root, -0.2f, -0.1f, -0.1f, 0.25f, 0.12f);
			Build.Box("No", root, 0.2f, -0.1f, -0.1f, 0.25f, 0.12f);
		});
		Engine.RegisterPrefab("PopUpBuy", root =>
		{
			Backdrop(root, 0.02f, 2.4f, 1.4f);
			Build.Label("BuyQuestion", root, 0, 0.05f, 0, "Buy this upgrade?");
			Build.Box("YesBuy", root, -0.08f, -0.05f, 0, 0.1f, 0.05f);
			Build.Box("NoBuy", root, 0.08f, -0.05f, 0, 0.1f, 0.05f);
		});
		// Only a label: the confirmation has nothing to tap.
		Engine.RegisterPrefab("ConfirmPopup", root => Build.Label("ConfirmText", root, 0, 0, 0, "Posted!"));
		Engine.RegisterPrefab("AdsBg", root =>
		{
			// The root itself is the 2.4 by 1.4 box on the buttons layer.
			root.layer = Build.Buttons;
			root.AddComponent<BoxCollider>().size = new Vector3(2.4f, 1.4f, 0.05f);
			root.AddComponent<MeshRenderer>();
		});
		Engine.RegisterPrefab("Upgrade", Upgrade);
		Engine.RegisterPrefab("UpgradeDecor", root =>
		{
			GameObject plat = Build.Obj("Plat", root, 0, 0, 5);
			plat.AddComponent<MeshRenderer>();
			BoxCollider floor = plat.AddComponent<BoxCollider>();
			// The floor box is 0.2 thick, centred 0.1 down, so it spans y -0.2 to 0 and its top is
			// level with the platform's origin.
			floor.center = new Vector3(0, -0.1f, 0);
			floor.size = new Vector3(6, 0.2f, 6);
			// The upgrade car stands on that platform, 5 units ahead, with its part switcher.
			Build.Truck(Build.Obj("MainCar", root, 0, 0, 5), true).AddComponent<EnableDisableParts>();
		});

		Engine.RegisterPrefab("LevelSelect", root =>
		{
			Build.Obj("LevelSelectManager", root).AddComponent<LevelSelectManager>();
			Build.Box("MoreGamesLevelSelect", root, 6.5f, 2.5f, 0, 2, 0.8f, Build.Buttons, 0.2f).AddComponent<MousePointer>();
		});
		Engine.RegisterPrefab("LevelSelect/BackBtn", root => LevelSelectButton(root, 1));
		// Two names build the same 1 by 0.6 button.
		Engine.RegisterPrefab("LevelSelect/button_Back", root => LevelSelectButton(root, 1));
		Engine.RegisterPrefab("LevelSelect/button_Upgrade", root => LevelSelectButton(root, 1.2f));
		// This registers 3 world buttons and 3 times 10 level buttons under path-like names.
		for (int w = 1; w <= 3; w++)
		{
			// A C# for loop shares one w across iterations. Without this copy, every world builder
			// run after the loop would see w = 4.
			int world = w;
			Engine.RegisterPrefab("LevelSelect/Worlds_btn/world" + w, root =>
			{
				LevelSelectButton(root, 2);
				Build.Obj("lockedworld" + world, root).AddComponent<MeshRenderer>();
				Build.Obj("unlockedworld" + world, root).AddComponent<MeshRenderer>();
			});
			for (int n = 1; n <= 10; n++)
			{
				// The same holds for n: without the copy every level builder would see 11.
				int level = n;
				// For example, w = 2 and n = 7 gives "LevelSelect/Levels_btn/level2.7", with
				// children locked7, unlocked7 and stars7, which holds star7.1 to star7.3. Level
				// numbers repeat across worlds; only the path tells them apart.
				Engine.RegisterPrefab("LevelSelect/Levels_btn/level" + w + "." + n, root =>
				{
					LevelSelectButton(root, 1);
					Build.Obj("locked" + level, root).AddComponent<MeshRenderer>();
					Build.Obj("unlocked" + level, root).AddComponent<MeshRenderer>();
					GameObject stars = Build.Obj("stars" + level, root);
					for (int s = 1; s <= 3; s++) Build.Obj("star" + level + "." + s, stars).AddComponent<MeshRenderer>();
				});
			}
		}
		Engine.RegisterPrefab("CongraScreen", root =>
		{
			// The 24 by 14 backdrop sits 0.3 behind the label and button.
			Backdrop(root, 0.3f, 24, 14);
			Build.Label("CongraText", root, 0, 1, 0, "Congratulations! You finished every level.");
			Build.Box("closecongra_btn", root, 0, -2.5f, 0, 3, 1.2f, Build.Buttons, 0.2f);
		});
		Engine.RegisterPrefab("RateScreen", root =>
		{
			Backdrop(root, 0.3f, 24, 14);
			Build.Label("RateText", root, 0, 1, 0, "Do you like the game? Rate it!");
			Build.Box("Rate", root, -2, -1.5f, 0, 3, 1.2f, Build.Buttons, 0.2f);
			Build.Box("Later", root, 2, -1.5f, 0, 3, 1.2f, Build.Buttons, 0.2f);
		});
	}

	// Scene 2; scene 1 is the same with the objects that persist from it. "Main CameraAll" films the
	// truck (following it on its road below the menus, or orbiting the upgrade platform); "Main
	// Camera" holds the menus still.
	static void Interfaces()
	{
		// This camera is not tagged MainCamera; Camera.main, and with it every tap aim, is "Main
		// Camera" below. CameraRotate starts off.
		GameObject cameraAll = Build.Obj("Main CameraAll", null, 0, 1, -5);
		cameraAll.AddComponent<Camera>();
		cameraAll.AddComponent<CameraAnimationUpgrade>();
		cameraAll.AddComponent<SmoothFollowTitle>();
		cameraAll.AddComponent<CameraRotate>().enabled = false;
		GameObject cam = Build.Obj("Main Camera", null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The road is 1 thick and centred at y -10.5, so its top is at y -10, where the truck's
		// origin stands. It runs 100000 along x, the direction the truck faces.
		GameObject car = Build.Truck(Build.Obj("MainCar", null, 0, -10, 0), true);
		car.AddComponent<EnableDisableParts>();
		Build.Obj("Background", null).AddComponent<TitleScreenBackGround>().player = car;
		// The road is 40 deep across z.
		Build.Obj("Road", null, 0, -10.5f, 0).AddComponent<BoxCollider>().size = new Vector3(100000, 1, 40);
		Build.Obj("target", null, 0, 0, 20);
		Build.Obj("BackgroundCamera", null, 0, 5, 0).AddComponent<InterfacesCamera>();
	}

	// A popup's full-screen box behind its own buttons, on the buttons layer, that takes the taps
	// meant for what lies behind; its name is no button's.
	static void Backdrop(GameObject popup, float z, float w, float h)
	{
		// The backdrop is w by h, 0.01 thick, on the buttons layer by Box's default.
		Build.Box("Backdrop", popup, 0, 0, z, w, h);
	}

	static void PreloaderButton(GameObject root, float y)
	{
		// This sets the world position, not the local one, so the button's height does not depend
		// on any parent.
		root.transform.position = new Vector3(0, y, 0);
		// Each preloader button is a 3 by 1 box, 0.2 deep, on the root's own layer.
		root.AddComponent<BoxCollider>().size = new Vector3(3, 1, 0.2f);
		root.AddComponent<MeshRenderer>();
		root.AddComponent<HandForPreloader>();
	}

	static void LevelSelectButton(GameObject root, float size)
	{
		root.layer = Build.Buttons;
		// The box is size wide and 0.6 times size high; a world button of size 2 is 2 by 1.2.
		root.AddComponent<BoxCollider>().size = new Vector3(size, size * 0.6f, 0.2f);
		root.AddComponent<MeshRenderer>();
	}

	// On the camera: Arcade or Continue in the middle, the corner groups hidden by open menus.
	static void TitleScreen(GameObject root)
	{
		root.AddComponent<HideButton>();
		Build.Box("button_Arcade", root, 0, -0.1f, 1, 0.3f, 0.1f).AddComponent<ButtonPressEffect>();
		// Continue and Arcade take the same spot, 0.3 by 0.1, one unit ahead of the camera.
		Build.Box("button_Continue", root, 0, -0.1f, 1, 0.3f, 0.1f).AddComponent<ButtonPressEffect>();
		GameObject left = Build.Obj("Left", root);
		ArrangeLeft al = left.AddComponent<ArrangeLeft>();
		al.varZ = 1;
		al.screenWidth = al.screenHeight = false;
		// The left group's boxes sit 0.15 apart from x 0.1 to 0.55; the right group mirrors this
		// at negative x.
		HoverIcon(Build.Box("OptionsButton", left, 0.1f, 0.08f, 0, 0.12f, 0.08f), "OptionsIcon");
		HoverIcon(Build.Box("StatsButton", left, 0.25f, 0.08f, 0, 0.12f, 0.08f), "StatsIcon");
		Build.Box("GooglePlay", left, 0.4f, 0.08f, 0, 0.12f, 0.08f);
		Build.Box("NorlafenLogo", left, 0.55f, 0.08f, 0, 0.12f, 0.08f).AddComponent<Logo_Norlafen>();
		GameObject right = Build.Obj("Right", root);
		ArrangeRight ar = right.AddComponent<ArrangeRight>();
		ar.varZ = 1;
		ar.screenHeight = false;
		Build.Box("FacebookBtn", right, -0.1f, 0.08f, 0, 0.12f, 0.08f);
		Build.Box("TwitterBtn", right, -0.25f, 0.08f, 0, 0.12f, 0.08f);
		Build.Box("MoreGamesTitle", right, -0.4f, 0.08f, 0, 0.12f, 0.08f).AddComponent<MousePointer>();
	}

	// A picture in front of a button, on the hover-scale layer, that shrinks while pointed.
	static void HoverIcon(GameObject button, string name)
	{
		// The icon is 0.1 by 0.06 and sits 0.005 in front of its 0.12 by 0.08 button, inside it,
		// on layer 17 rather than the buttons layer.
		ButtonPressEffectTouch effect = Build.Box(name, button, 0, 0, -0.005f, 0.1f, 0.06f, Build.HoverButtons).AddComponent<ButtonPressEffectTouch>();
		effect.scaleUp = 1;
		effect.scaleDown = 0.8f;
	}

	// On the camera: coins, the three parts with their next price and level pips, and the buttons.
	static void Upgrade(GameObject root)
	{
		root.AddComponent<Upgrades>();
		Build.Label("CoinsTotal", root, 0.7f, 0.45f, 0);
		// Part returns the same box, so each upgrade script goes on the object that holds the
		// pips.
		Part(Build.Box("Engine", root, -0.6f, 0.25f, 0, 0.3f, 0.12f)).AddComponent<UpgradeEngine>();
		Build.Label("EnginePrice", root, -0.6f, 0.12f, 0);
		Part(Build.Box("WheelsUp", root, 0, 0.25f, 0, 0.3f, 0.12f)).AddComponent<UpgradeWheels>();
		Build.Label("WheelsPrice", root, 0, 0.12f, 0);
		Part(Build.Box("Bodykit", root, 0.6f, 0.25f, 0, 0.3f, 0.12f)).AddComponent<UpgradeBodykit>();
		Build.Label("BodykitPrice", root, 0.6f, 0.12f, 0);
		Build.Box("play_Start", root, 0.75f, -0.4f, 0, 0.25f, 0.1f);
		Build.Box("button_Back", root, -0.85f, 0.45f, 0, 0.15f, 0.08f);
		GameObject coins = Build.Box("GetFreeCoins", root, 0.3f, -0.4f, 0, 0.25f, 0.1f);
		ButtonPress press = coins.AddComponent<ButtonPress>();
		// One Sprite instance is both the renderer's first sprite and the button's up sprite.
		coins.AddComponent<SpriteRenderer>().sprite = press.onUp = new Sprite { name = "FreeCoinsUp" };
		press.onDown = new Sprite { name = "FreeCoinsDown" };
		Build.Box("MoreGamesUpgrades", root, -0.3f, -0.4f, 0, 0.25f, 0.1f).AddComponent<MousePointer>();
	}

	// One pip per level, the part's only children.
	static GameObject Part(GameObject part)
	{
		// The pip x is -0.12 + 0.04 i, giving -0.08 to 0.08 for i from 1 to 5. z -0.001 puts the
		// pips just in front of the box, under names like EngineLevel3.
		for (int i = 1; i <= 5; i++) Build.Obj(part.name + "Level" + i, part, -0.12f + 0.04f * i, -0.04f, -0.001f).AddComponent<MeshRenderer>();
		return part;
	}
}
