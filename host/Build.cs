// Small helpers the scene and prefab builders share: objects, buttons, labels and the car rig.
using UnityEngine;

static class Build
{
	/// <summary>
	/// Layer indices shared by every builder: Game.Boot names 8 "Controls", 12 "ButoaneInterfete"
	/// and 17 "ButoaneHover", while 2 is the "Ignore Raycast" slot of its layer list. Look and the
	/// truck's damage rays skip objects on layer 2.
	/// </summary>
	public const int Controls = 8, Buttons = 12, HoverButtons = 17, IgnoreRaycast = 2;

	/// <summary>
	/// Makes a named object under the parent, or at the scene root when the parent is null. It
	/// resets the local transform, so x, y and z are offsets in the parent's space.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local values below, so they are measured against the parent
		// rather than the world.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	// A box that taps and rays can hit, with something to render.
	public static GameObject Box(string name, GameObject parent, float x, float y, float z, float w, float h, int layer = Buttons, float d = 0.01f)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.layer = layer;
		// The collider is w by h by d around the object's origin; d defaults to 0.01, a flat plate
		// facing the camera.
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static GameObject Label(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<TextMesh>().text = text;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// A material that carries only the given name; the builders fill material slots with it.
	/// </summary>
	public static Material Art(string name) { return new Material(name); }

	public static Texture2D Picture(string name)
	{
		// Every picture is a blank 64 by 64 texture; only its name differs.
		Texture2D t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}

	// A truck: body, rays, four wheel colliders three levels below the body and, for the player's
	// truck, the five models of each upgradable part. It faces +x, the way the race goes.
	public static GameObject Truck(GameObject car, bool player)
	{
		// A 90 degree turn about y carries the car's local +z onto world +x, so the rays set at
		// positive local z point down the road.
		car.transform.localRotation = Quaternion.Euler(0, 90, 0);
		car.AddComponent<Rigidbody>().mass = 1500;
		Obj("CenterOfMass", car, 0, -0.3f, 0);
		// The body is 4 by 1 by 1.8, centred 1.1 up, on layer 2 so the truck's own rays pass
		// through it. Its tag, Player or Untagged, is copied to the wheel colliders below.
		GameObject body = Box(player ? "BodyCollider" : "BotBody", car, 0, 1.1f, 0, 4, 1, IgnoreRaycast, 1.8f);
		body.tag = player ? "Player" : "Untagged";
		GameObject origin = Obj("RayOrigin", car, 0, 1.1f, 0);
		GameObject rays = Obj("RayDestination", car);
		// Both ray ends sit ahead of the body along local z, one at body height and one 0.4
		// higher.
		Obj("RayFront", rays, 0, 1.1f, 2.6f);
		Obj("RayFrontTop", rays, 0, 1.5f, 2.4f);
		// Only the player's truck gets the numbered models 1 to 5 of engine and body, and below,
		// of each wheel.
		if (player)
			for (int i = 1; i <= 5; i++)
			{
				Obj("Motor" + i, car, 0, 1.2f, 1.2f).AddComponent<MeshRenderer>();
				Obj("Caroserie" + i, car, 0, 1.2f, 0).AddComponent<MeshRenderer>();
			}
		GameObject colliders = Obj(player ? "WheelColliders" : "BotWheelColliders", car);
		GameObject wheels = Obj(player ? "Wheels" : "BotWheels", car);
		string[] sides = { "FL", "FR", "RL", "RR" };
		object[] rig = new object[4];
		for (int s = 0; s < 4; s++)
		{
			// s walks FL, FR, RL, RR: even s is the left side, s below 2 is the front. For s = 2
			// (RL): x = -0.9, z = -1.5.
			float wx = s % 2 == 0 ? -0.9f : 0.9f, wz = s < 2 ? 1.5f : -1.5f;
			GameObject holder = Obj("Suspension" + sides[s], colliders, wx, 0.5f, wz);
			GameObject wc = Obj("Roata" + sides[s] + "Collider", holder);
			wc.layer = IgnoreRaycast;
			wc.tag = body.tag;
			WheelCollider collider = wc.AddComponent<WheelCollider>();
			// The visible wheel stands where its suspension holder does, but under a separate
			// Wheels parent.
			GameObject wheel = Obj("Wheel" + sides[s], wheels, wx, 0.5f, wz);
			Animation anim = wheel.AddComponent<Animation>();
			if (player)
				for (int i = 1; i <= 5; i++) Obj("Roata" + sides[s] + i, wheel).AddComponent<MeshRenderer>();
			// The two controllers have different Wheel types, so the rig is kept as object and
			// cast back by index, in the FL, FR, RL, RR order of sides.
			rig[s] = player ? (object)new CarController.Wheel { transform = wheel.transform, collider = collider, anim = anim }
				: new BotController.Wheel { transform = wheel.transform, collider = collider, anim = anim };
		}
		// Both controllers get the same wiring: four wheels, a new Engine, and the ray origin plus
		// the parent of the ray ends.
		if (player)
		{
			CarController cc = car.AddComponent<CarController>();
			cc.wheelFL = (CarController.Wheel)rig[0]; cc.wheelFR = (CarController.Wheel)rig[1];
			cc.wheelRL = (CarController.Wheel)rig[2]; cc.wheelRR = (CarController.Wheel)rig[3];
			cc.engine = new CarController.Engine();
			cc.rayCastOrigin = origin.transform;
			cc.rayCastDestination = rays.transform;
		}
		else
		{
			BotController bc = car.AddComponent<BotController>();
			bc.wheelFL = (BotController.Wheel)rig[0]; bc.wheelFR = (BotController.Wheel)rig[1];
			bc.wheelRL = (BotController.Wheel)rig[2]; bc.wheelRR = (BotController.Wheel)rig[3];
			bc.engine = new BotController.Engine();
			bc.rayCastOrigin = origin.transform;
			bc.rayCastDestination = rays.transform;
		}
		return car;
	}
}
