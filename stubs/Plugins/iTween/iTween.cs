// Stand-in for the iTween tweening library: each tween is an iTween component on its target that
// moves, scales, rotates or recolours it over time in Update (ease is always linear), then sets the
// end value exactly, sends oncomplete to oncompletetarget and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	string kind;
	Vector3[] pts;
	Color c0, c1;
	float time, delay, elapsed;
	bool local, unscaled, stopped;
	string done;
	GameObject doneTarget;

	public static void MoveTo(GameObject go, Hashtable h) { Move(go, h, false); }
	public static void MoveFrom(GameObject go, Hashtable h) { Move(go, h, true); }
	public static void ScaleTo(GameObject go, Hashtable h) { Scale(go, h, false); }
	public static void ScaleFrom(GameObject go, Hashtable h) { Scale(go, h, true); }
	public static void RotateTo(GameObject go, Hashtable h) { Rotate(go, h, false, false); }
	public static void RotateFrom(GameObject go, Hashtable h) { Rotate(go, h, true, false); }
	public static void RotateBy(GameObject go, Hashtable h) { Rotate(go, h, false, true); }
	public static void FadeTo(GameObject go, Hashtable h) { Colour(go, h, false, true); }
	public static void FadeFrom(GameObject go, Hashtable h) { Colour(go, h, true, true); }
	public static void ColorTo(GameObject go, Hashtable h) { Colour(go, h, false, false); }
	public static void ColorFrom(GameObject go, Hashtable h) { Colour(go, h, true, false); }

	public static void ScaleTo(GameObject go, Vector3 scale, float time) {
		Hashtable h = new Hashtable();
		h["scale"] = scale;
		h["time"] = time;
		Scale(go, h, false);
	}

	static void Move(GameObject go, Hashtable h, bool from) {
		if (!go) return;
		bool local = B(h, "islocal");
		Vector3 cur = local ? go.transform.localPosition : go.transform.position;
		Vector3[] to;
		if (h["path"] is Vector3[]) to = (Vector3[])h["path"];
		else if (h["position"] is Vector3[]) { Vector3[] p = (Vector3[])h["position"]; to = new Vector3[] { p[p.Length - 1] }; }
		else if (h["position"] is Vector3) to = new Vector3[] { (Vector3)h["position"] };
		else to = new Vector3[] { XYZ(h, cur) };
		Launch(go, h, "move", from, local, cur, to);
	}

	static void Scale(GameObject go, Hashtable h, bool from) {
		if (!go) return;
		Vector3 cur = go.transform.localScale;
		Vector3 to = h["scale"] is Vector3 ? (Vector3)h["scale"] : XYZ(h, cur);
		Launch(go, h, "scale", from, false, cur, new Vector3[] { to });
	}

	// RotateTo/From turn the short way to the given angles; RotateBy's x, y, z are turns of 360 degrees.
	static void Rotate(GameObject go, Hashtable h, bool from, bool by) {
		if (!go) return;
		bool local = B(h, "islocal");
		Vector3 cur = local ? go.transform.localEulerAngles : go.transform.eulerAngles;
		Vector3 to;
		if (by) to = cur + new Vector3(F(h, "x", 0), F(h, "y", 0), F(h, "z", 0)) * 360f;
		else {
			to = XYZ(h, cur);
			to = cur + new Vector3(Wrap(to.x - cur.x), Wrap(to.y - cur.y), Wrap(to.z - cur.z));
		}
		Launch(go, h, "rotate", from, local, cur, new Vector3[] { to });
	}

	static void Colour(GameObject go, Hashtable h, bool from, bool fade) {
		if (!go) return;
		// Only the object's own renderer is recoloured here, whereas iTween by default also
		// recolours its children.
		Color cur = go.renderer ? go.renderer.material.color : Color.white;
		Color to = cur;
		if (fade) to.a = F(h, "alpha", cur.a);
		else if (h["color"] is Color) to = (Color)h["color"];
		iTween tw = Launch(go, h, "color", from, false, Vector3.zero, new Vector3[0]);
		tw.c0 = from ? to : cur;
		tw.c1 = from ? cur : to;
		if (from) tw.Apply(0);
	}

	// Replaces a running tween of the same kind on go, then starts the new one.
	static iTween Launch(GameObject go, Hashtable h, string kind, bool from, bool local, Vector3 cur, Vector3[] to) {
		foreach (iTween r in go.GetComponentsInChildren<iTween>())
			if (!r.stopped && r.gameObject == go && r.kind == kind) { r.stopped = true; Destroy(r); }
		iTween tw = go.AddComponent<iTween>();
		tw.kind = kind;
		tw.local = local;
		// Keys such as looptype, speed, easetype and oncompleteparams are never read in this stub,
		// whereas iTween uses them to repeat or ping-pong a tween, take its time from a speed,
		// choose the ease curve and pass an argument with oncomplete.
		tw.time = F(h, "time", 1);
		tw.delay = F(h, "delay", 0);
		tw.unscaled = B(h, "ignoretimescale");
		tw.done = h["oncomplete"] as string;
		tw.doneTarget = h["oncompletetarget"] as GameObject ?? go;
		tw.pts = new Vector3[to.Length + 1];
		tw.pts[0] = cur;
		Array.Copy(to, 0, tw.pts, 1, to.Length);
		if (from) { Array.Reverse(tw.pts); tw.Apply(0); }
		return tw;
	}

	void Update() {
		if (stopped) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) {
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		elapsed += dt;
		if (elapsed < time) { Apply(elapsed / time); return; }
		Apply(1);
		stopped = true;
		Destroy(this);
		if (!string.IsNullOrEmpty(done) && doneTarget) doneTarget.SendMessage(done);
	}

	void Apply(float f) {
		if (kind == "color") {
			if (renderer) renderer.material.color = f >= 1 ? c1 : Color.Lerp(c0, c1, f);
			return;
		}
		int n = pts.Length - 1;
		Vector3 v = pts[n];
		if (f < 1) {
			float s = f * n;
			int i = System.Math.Min((int)s, n - 1);
			// Path points are joined by straight lines that each take an equal share of the time,
			// whereas iTween curves a path through its points as a Catmull-Rom spline.
			v = Vector3.Lerp(pts[i], pts[i + 1], s - i);
		}
		if (kind == "scale") transform.localScale = v;
		else if (kind == "move") { if (local) transform.localPosition = v; else transform.position = v; }
		else if (local) transform.localEulerAngles = v;
		else transform.eulerAngles = v;
	}

	static float F(Hashtable h, string key, float d) { return h[key] == null ? d : Convert.ToSingle(h[key]); }
	static bool B(Hashtable h, string key) { return h[key] != null && Convert.ToBoolean(h[key]); }
	static Vector3 XYZ(Hashtable h, Vector3 v) { return new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z)); }
	static float Wrap(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }
}
