// The race scene ("Level1", build index 3) and the prefabs the race loads: bots, HUD screens, signs,
// explosions and the track's coins, obstacles and mines that the terrain lays along the road.
using UnityEngine;

static class Race
{
	public static void Register()
	{
		Engine.RegisterScene("Level1", () =>
		{
			// The player's truck starts at the world origin; the empty "Bot" object and the two
			// start marks stand beside it.
			GameObject car = Build.Truck(Build.Obj("MainCar", null), true);
			// The smoke is a child 2.2 behind the car along local z, which Truck has turned to
			// face +x, so it trails the truck.
			GameObject smoke = Build.Obj("Smoke", car, 0, 1, -2.2f);
			smoke.AddComponent<ParticleSystem>();
			smoke.AddComponent<ConstantForce>();
			smoke.AddComponent<SmokeSimulation>();
			Build.Obj("Bot", null);
			Build.Obj("PlayerStartMesh", null).AddComponent<MeshRenderer>();
			// The bot's start mark is 4 along z, the same spot the Bots prefabs place their root.
			Build.Obj("BotStartMesh", null, 0, 0, 4).AddComponent<MeshRenderer>();
			GameObject cam = Build.Obj("Main Camera", null, -10, 5, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			// The camera follows the player truck from 14 behind and 4 up.
			SmoothFollow follow = cam.AddComponent<SmoothFollow>();
			follow.target = car.transform;
			follow.distance = 14;
			follow.height = 4;
			Hud(cam);
			GameObject manager = Build.Obj("LevelManager", null);
			LevelManager level = manager.AddComponent<LevelManager>();
			// One sign material per arrayDistanta entry, named "Semn" plus that entry's value, in
			// the same order.
			level.materialDistanta = new Material[LevelManager.arrayDistanta.Length];
			for (int i = 0; i < level.materialDistanta.Length; i++) level.materialDistanta[i] = Build.Art("Semn" + LevelManager.arrayDistanta[i]);
			manager.AddComponent<TimeManager>();
			manager.AddComponent<InputManager>();
			manager.AddComponent<HUDFPS>();
			manager.AddComponent<StartGame>();
			GameObject terrain = Build.Obj("Endless 2D Terrain", null);
			// There are 13 names, with Coin listed four times; each must match a prefab registered
			// below.
			terrain.AddComponent<TerrainDisplayer>().prefabs = new string[] { "Track/Coin", "Track/Butoi", "Track/Boschet", "Track/Coin", "Track/Caramizi",
				"Track/Panou1", "Track/Coin", "Track/Grinzi", "Track/Panou2", "Track/Coin", "Track/Bustean", "Track/Bolovan", "Track/ExplosiveArea" };
			terrain.AddComponent<MaterialTextura>().materialTextura = new Material[] { Build.Art("Drum1"), Build.Art("Drum2"), Build.Art("Drum3") };
			Build.Obj("Background", null).AddComponent<TitleScreenBackGround>().player = car;
			// The trees stand at x 60, 120 and 180, 14 along z.
			for (int i = 1; i <= 3; i++) Build.Obj("Tree" + i, null, 60 * i, 0, 14).AddComponent<TreeRotation>();
			BrakePoint brake = Build.Obj("BrakePoint", null, 250, 0, 0).AddComponent<BrakePoint>();
			brake.speedCar = 200;
			brake.speedBot = 180;
			Build.Obj("ViewPoint", null, 0, 3, -8).AddComponent<ViewPointBehaviour>();
		});

		// All ten bot prefabs are built the same way; the builder does not use i, so no copy of it
		// is needed.
		for (int i = 1; i <= 10; i++)
			Engine.RegisterPrefab("Bots/Bot" + i, root =>
			{
				root.transform.position = new Vector3(0, 0, 4);
				Build.Truck(root, false);
			});
		Engine.RegisterPrefab("Intro", root =>
		{
			Build.Label("IntroText", root, 0, 0.1f, 0.6f, "Race the bot to the finish. Up accelerates, Down brakes.");
			Build.Box("CloseIntro", root, 0.3f, -0.2f, 0.6f, 0.15f, 0.08f);
		});
		Engine.RegisterPrefab("WinScreen", root =>
		{
			// The stars are placed at x -3 + 3 (i - 1): -3, 0 and 3.
			for (int i = 1; i <= 3; i++) Build.Obj("star" + i, root, -3 + 3 * (i - 1), 2, 0).AddComponent<MeshRenderer>();
			Build.Label("CoinsFinal", root, 0, 0, 0);
			Build.Box("RestartLevel", root, -3, -3, 0, 2.5f, 1.2f, Build.Buttons, 0.1f);
			Build.Box("NextLevel", root, 3, -3, 0, 2.5f, 1.2f, Build.Buttons, 0.1f);
		});
		Engine.RegisterPrefab("LostScreen", root =>
		{
			Build.Label("LostText", root, 0, 2, 0, "The bot won");
			Build.Box("RestartLevel", root, -3, -3, 0, 2.5f, 1.2f, Build.Buttons, 0.1f);
			Build.Box("MainMenu", root, 3, -3, 0, 2.5f, 1.2f, Build.Buttons, 0.1f);
		});
		Engine.RegisterPrefab("SemnDistanta", root => root.AddComponent<MeshRenderer>().materials = new Material[] { Build.Art("SemnFace"), Build.Art("SemnPole"), Build.Art("SemnFrame") });
		Engine.RegisterPrefab("FinishV2", root => root.AddComponent<MeshRenderer>());
		// The three explosions differ only in name. Each pushes with force 500 and has a Flames
		// child that starts inactive.
		foreach (string blast in new string[] { "Explosion_Car", "Explosion_Fire", "Explosion_Dirt" })
			Engine.RegisterPrefab("Explosions/" + blast, root =>
			{
				ExplosionBlast effect = root.AddComponent<ExplosionBlast>();
				effect.force = 500;
				Build.Obj("Flames", root).AddComponent<ParticleSystem>().gameObject.SetActive(false);
			});

		Engine.RegisterPrefab("Track/Coin", root =>
		{
			// On layer 2 the truck's rays skip the coin. Its trigger is 1 by 3 by 1, centred 1.5
			// up, so it spans y 0 to 3.
			root.layer = Build.IgnoreRaycast;
			BoxCollider box = root.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0, 1.5f, 0);
			box.size = new Vector3(1, 3, 1);
			root.AddComponent<MeshRenderer>();
			root.AddComponent<CoinPickup>();
			root.AddComponent<CoinMovement>();
		});
		// Masses run 10, 6, 6 and 20. With sounds set the pieces become triggers, so only the
		// Bustean's pieces are solid.
		Engine.RegisterPrefab("Track/Butoi", root => Obstacle(root, "butoi carrier", 10, true));
		Engine.RegisterPrefab("Track/Caramizi", root => Obstacle(root, "Caramizi", 6, true));
		Engine.RegisterPrefab("Track/Grinzi", root => Obstacle(root, "Grinzi", 6, true));
		Engine.RegisterPrefab("Track/Bustean", root => Obstacle(root, "Bustean", 20, false));
		// The stone is a solid 1 by 1 by 1 box, 8 back along z, on the Default layer.
		Engine.RegisterPrefab("Track/Bolovan", root => { Scenery(root); Build.Box("Stone", root, 0, 0.5f, -8, 1, 1, 0, 1); });
		Engine.RegisterPrefab("Track/Boschet", root =>
		{
			ResetPrefab reset = Scenery(root);
			reset.materialBoschet = new Material[] { Build.Art("Boschet1"), Build.Art("Boschet2"), Build.Art("Boschet3"), Build.Art("Boschet4") };
			// The two bushes stand at x 0 and 1, 8 back along z.
			for (int i = 0; i < 2; i++) Build.Obj("Bush" + i, root, i, 0, -8).AddComponent<MeshRenderer>();
		});
		Engine.RegisterPrefab("Track/Panou1", root =>
		{
			ResetPrefab reset = Scenery(root);
			reset.materialPanou1 = new Material[] { Build.Art("Panou1A"), Build.Art("Panou1B"), Build.Art("Panou1C") };
			reset.materialCuloarePanou1 = new Material[] { Build.Art("Red"), Build.Art("Blue"), Build.Art("Yellow") };
			Board(root);
		});
		Engine.RegisterPrefab("Track/Panou2", root =>
		{
			Scenery(root).materialPanou2 = new Material[] { Build.Art("Panou2A"), Build.Art("Panou2B"), Build.Art("Panou2C") };
			Board(root);
		});
		Engine.RegisterPrefab("Track/ExplosiveArea", root =>
		{
			// The mine sits two levels below the root. Its trigger is 1 by 0.2 by 2.5, centred 0.1
			// up, so it spans y 0 to 0.2; maxHits is 1.
			root.AddComponent<ResetPrefab>();
			GameObject holder = Build.Obj("Mine", root);
			GameObject mine = Build.Obj("Mina", holder);
			mine.layer = Build.IgnoreRaycast;
			BoxCollider box = mine.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0, 0.1f, 0);
			box.size = new Vector3(1, 0.2f, 2.5f);
			Explosion explosion = mine.AddComponent<Explosion>();
			explosion.maxHits = 1;
			explosion.explosion = Explosion.explosionType.Explosion_Fire;
		});
	}

	// An obstacle in the road: two parts with bodies (their mass set by ResetPrefab), on the
	// Default layer so the truck's damage rays find them; some also sound when driven into.
	static void Obstacle(GameObject root, string part, float mass, bool sounds)
	{
		root.AddComponent<ResetPrefab>();
		for (int i = 0; i < 2; i++)
		{
			// The two pieces are 0.8 wide at x -0.5 and 0.5, leaving a 0.2 gap. Each is 1.2 high
			// and centred 0.6 up, so it rests on y 0.
			GameObject piece = Build.Box(part, root, -0.5f + i, 0.6f, 0, 0.8f, 1.2f, 0, 0.6f);
			piece.GetComponent<BoxCollider>().isTrigger = sounds;
			piece.AddComponent<Rigidbody>().mass = mass;
		}
	}

	// Roadside scenery; its parts stand away from the lanes.
	static ResetPrefab Scenery(GameObject root) { return root.AddComponent<ResetPrefab>(); }

	static void Board(GameObject root)
	{
		// The board stands 2 up and 8 back, with three material slots.
		Build.Obj("Board", root, 0, 2, -8).AddComponent<MeshRenderer>().materials = new Material[] { Build.Art("Face"), Build.Art("Colour"), Build.Art("Frame") };
	}

	// The race's HUD and menus, on the camera.
	static void Hud(GameObject cam)
	{
		Build.Label("Countdown", cam, 0, 0.1f, 1);
		Build.Box("Pause", cam, 0.9f, 0.45f, 1, 0.1f, 0.08f);
		// The pause menu is 0.5 ahead of the camera, nearer than the HUD items at 1.
		GameObject pause = Build.Obj("PauseMenu", cam, 0, 0, 0.5f);
		Build.Box("ResumeLevel", pause, 0, 0.1f, 0, 0.2f, 0.06f);
		Build.Box("RestartLevelMenu", pause, 0, 0, 0, 0.2f, 0.06f);
		Build.Box("MainMenu", pause, 0, -0.1f, 0, 0.2f, 0.06f);
		Build.Box("MoreGamesInGame", pause, 0, -0.2f, 0, 0.2f, 0.06f);
		GameObject corner = Build.Obj("SoundCorner", pause);
		corner.AddComponent<ArrangeRightSound>();
		Build.Box("OptionsButton", corner, -0.05f, -0.04f, 0, 0.06f, 0.05f);
		GameObject left = Build.Obj("AlignLeft", cam);
		ArrangeLeft al = left.AddComponent<ArrangeLeft>();
		al.varZ = 1;
		al.screenWidth = al.screenHeight = false;
		// The four driving pads are on the Controls layer (8), not the buttons layer. Left and
		// Right sit at x 0.12 and 0.32 in the left group; Brake and Accelerate mirror them on the
		// right.
		Build.Box("Left", left, 0.12f, 0.12f, 0, 0.15f, 0.15f, Build.Controls);
		Build.Box("Right", left, 0.32f, 0.12f, 0, 0.15f, 0.15f, Build.Controls);
		GameObject right = Build.Obj("AlignRight", cam);
		ArrangeRight ar = right.AddComponent<ArrangeRight>();
		ar.varZ = 1;
		ar.screenHeight = false;
		Build.Box("Brake", right, -0.32f, 0.12f, 0, 0.15f, 0.15f, Build.Controls);
		Build.Box("Accelerate", right, -0.12f, 0.12f, 0, 0.15f, 0.15f, Build.Controls);
		GameObject distance = Panel(cam, "DistancePanel", HudPanelRightScript.Pozitii.SusStanga);
		Build.Label("distantaText", distance, 0, 0, 0);
		Build.Label("timeText", distance, 0, -1, 0);
		Build.Obj("baraFuel", distance, 0, -2, 0).AddComponent<MeshRenderer>();
		GameObject damage = Panel(cam, "DamagePanel", HudPanelRightScript.Pozitii.SusDreapta);
		Build.Label("damageText", damage, 0, 0, 0);
		Build.Label("coinsText", damage, 0, -1, 0);
	}

	static GameObject Panel(GameObject cam, string name, HudPanelRightScript.Pozitii corner)
	{
		GameObject panel = Build.Obj(name, cam, 0, 0, 1);
		// The panel's children inherit this scale. timeText's local y of -1 becomes -0.08 in
		// camera space, and baraFuel's -2 becomes -0.16.
		panel.transform.localScale = new Vector3(0.3f, 0.08f, 0.01f);
		panel.AddComponent<MeshRenderer>();
		HudPanelRightScript script = panel.AddComponent<HudPanelRightScript>();
		script.positions = corner;
		// Both distances are set to 20 for each panel; only the corner differs between the two
		// panels.
		script.distLatime = script.distInaltime = 20;
		return panel;
	}
}
