// Stand-in for the Endless 2D Terrain asset: TerrainDisplayer lays flat ground (top at y = 0) in
// 20 m segments kept 100 m ahead of "MainCar", lays the track's prefabs from its pool, raises
// TerrainManager.genereazaSemn when the ground reaches the next sign distance and genereazafinish
// once when it reaches the level's distance.
using System.Collections.Generic;
using UnityEngine;
using Endless2DTerrain;

namespace Endless2DTerrain {
	public static class TerrainManager {
		public static int changeMaterial;
		public static bool genereazaSemn;
		public static bool genereazafinish;
		public static bool finishgenerat;
	}

	public class PrefabManager {
		public Pool Pool { get; private set; }

		public PrefabManager() { Pool = new Pool(); }

		public Vector3 FindLocationAlongTerrain(float x) { return new Vector3(x, 0, 0); }
	}

	public class Pool {
		List<KeyValuePair<string, GameObject>> items = new List<KeyValuePair<string, GameObject>>();

		// A pooled copy of the prefab, reused when one is out of play; a reused copy goes by the
		// prefab's own name.
		public GameObject Spawn(string path) {
			foreach (KeyValuePair<string, GameObject> item in items)
				if (item.Key == path && item.Value && !item.Value.activeSelf) {
					item.Value.name = path.Substring(path.LastIndexOf('/') + 1);
					item.Value.SetActive(true);
					return item.Value;
				}
			GameObject made = (GameObject)Object.Instantiate(Resources.Load(path));
			items.Add(new KeyValuePair<string, GameObject>(path, made));
			return made;
		}

		// Takes a spawned object back into the pool, out of play.
		public void Remove(GameObject obj) { if (obj) obj.SetActive(false); }
	}
}

public class TerrainDisplayer : MonoBehaviour {
	const float Segment = 20f, Ahead = 100f, Behind = 100f;

	public PrefabManager PrefabManager { get; private set; }

	// The track's prefabs (Resources paths), laid in turn every `spacing` metres from `firstAt`.
	public string[] prefabs = new string[0];
	public float spacing = 40f, firstAt = 60f;

	GameObject car;
	Queue<GameObject> laid = new Queue<GameObject>();
	List<GameObject> placed = new List<GameObject>();
	float builtTo = float.NaN, nextAt = float.NaN;
	int nextPrefab;

	void Awake() { PrefabManager = new PrefabManager(); }

	void Update() {
		if (!car) car = GameObject.Find("MainCar");
		if (!car) return;
		float x = car.transform.position.x;
		if (float.IsNaN(builtTo)) builtTo = (float)System.Math.Floor(x / Segment) * Segment - Segment;
		while (builtTo < x + Ahead) Lay();
		while (laid.Count > 0 && laid.Peek().transform.position.x + Segment / 2 < x - Behind) Destroy(laid.Dequeue());
		if (float.IsNaN(nextAt)) nextAt = firstAt;
		for (; prefabs.Length > 0 && nextAt < builtTo; nextAt += spacing) Place(prefabs[nextPrefab++ % prefabs.Length], nextAt);
		// Each placed object goes back to the pool once the car is far past it (a coin taken early
		// may already be back in play further on).
		placed.RemoveAll(go => {
			if (go && go.transform.position.x >= x - Behind) return false;
			PrefabManager.Pool.Remove(go);
			return true;
		});
		Announce();
	}

	void Lay() {
		GameObject seg = new GameObject("Terrain");
		seg.layer = 0;
		seg.transform.position = new Vector3(builtTo + Segment / 2, -0.5f, 0);
		seg.AddComponent<BoxCollider>().size = new Vector3(Segment, 1, 40);
		laid.Enqueue(seg);
		builtTo += Segment;
	}

	// Puts a pooled prefab on the ground at x and resets it (layout, materials, masses).
	void Place(string path, float x) {
		GameObject go = PrefabManager.Pool.Spawn(path);
		go.transform.position = PrefabManager.FindLocationAlongTerrain(x);
		ResetPrefab reset = go.GetComponent<ResetPrefab>();
		if (reset) reset.ResetPrefabPos();
		if (!placed.Contains(go)) placed.Add(go);
	}

	// LevelManager places a sign (and advances currentSemn) or the finish when it sees a flag.
	void Announce() {
		int s = LevelManager.currentSemn, level = LevelManager.nivelCurent;
		if (!TerrainManager.genereazaSemn && s < LevelManager.arrayDistanta.Length && builtTo >= LevelManager.arrayDistanta[s])
			TerrainManager.genereazaSemn = true;
		if (!TerrainManager.finishgenerat && level < LevelManager.distantaLevel.Length && builtTo >= LevelManager.distantaLevel[level]) {
			TerrainManager.finishgenerat = true;
			TerrainManager.genereazafinish = true;
		}
	}
}
