// Stand-in for Unity's physics: every collider is a world-aligned box, raycasts find the nearest
// box a ray enters, triggers fire when boxes begin to overlap, and Rigidbody with WheelCollider is
// a plain wheel drive, not a physics engine (a body on wheels only falls back onto the ground).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		static int counter;
		internal readonly int id = ++counter;
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public float rpm { get; private set; }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(transform.lossyScale * radius * 2)); } }

		// The rpm follows the motor torque less the brakes and a little rolling drag.
		internal void Spin(float dt)
		{
			rpm += motorTorque * 10 * dt;
			float slow = (brakeTorque * 10 + Math.Abs(rpm) * 0.2f) * dt;
			rpm = Math.Abs(rpm) <= slow ? 0 : rpm - Math.Sign(rpm) * slow;
		}
		internal float surfaceSpeed { get { return rpm * 2 * (float)Math.PI * radius / 60; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1;
		/// <summary>
		/// Torque is divided by mass here, where Unity uses the body's inertia tensor.
		/// </summary>
		public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) / mass * 0.02f; }
		// A push away from the blast, lifted by upwardsModifier and weaker with distance.
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 from = position - Vector3.up * upwardsModifier;
			float distance = Vector3.Distance(transform.position, position);
			if (distance > radius) return;
			velocity += (transform.position - from).normalized * force * (1 - distance / radius) / mass * 0.02f;
		}
	}

	public class ConstantForce : Component
	{
		/// <summary>
		/// The force is only stored; Physics.Step never applies it, whereas Unity adds a
		/// ConstantForce to its Rigidbody every physics step.
		/// </summary>
		public Vector3 force;
	}

	public static class LayerMask
	{
		// The project's layer names, set by the host's project settings.
		public static readonly string[] names = new string[32];
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching = new HashSet<long>(); }

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Live())
				if ((layerMask & (1 << go.layer)) != 0 && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), layerMask);
		}

		// The nearest collider the ray enters within the distance; one it starts inside is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float t;
				if (b.Contains(ray.origin) || !Enter(ray, b, out t) || t > best) continue;
				best = t;
				hit.collider = c;
				hit.distance = t;
				hit.point = ray.GetPoint(t);
			}
			return hit.collider != null;
		}

		static bool Enter(Ray ray, Bounds b, out float t)
		{
			float near = 0, far = float.MaxValue;
			t = 0;
			Vector3 e = b.extents;
			if (e.x <= 0 || e.y <= 0 || e.z <= 0) return false;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Pick(ray.origin, axis), d = Pick(ray.direction, axis), lo = Pick(b.min, axis), hi = Pick(b.max, axis);
				if (Math.Abs(d) < 1e-7f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return far >= near;
		}
		static float Pick(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(~0))
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 closest = new Vector3(Math.Max(lo.x, Math.Min(position.x, hi.x)), Math.Max(lo.y, Math.Min(position.y, hi.y)), Math.Max(lo.z, Math.Min(position.z, hi.z)));
				if (Vector3.Distance(closest, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		// One physics step: the wheel drive moves the bodies, then new trigger overlaps are told.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Live().ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body == null || !go.activeInHierarchy) continue;
				float speed = 0, gap = float.MaxValue;
				int count = 0;
				RaycastHit ground;
				foreach (WheelCollider w in go.GetComponentsInChildren<WheelCollider>())
				{
					if (!w.enabled || !w.gameObject.activeInHierarchy) continue;
					w.Spin(dt);
					speed += w.surfaceSpeed;
					count++;
					if (Raycast(w.transform.TransformPoint(w.center), Vector3.down, out ground, w.radius + 10)) gap = Math.Min(gap, ground.distance - w.radius);
				}
				// On wheels: driven along its forward, a push aside dies away, and it falls back onto
				// the ground below its wheels.
				if (count > 0 && dt > 0)
				{
					Vector3 forward = go.transform.forward;
					Vector3 aside = body.velocity - forward * Vector3.Dot(body.velocity, forward);
					float fall = aside.y - 9.81f * dt;
					if (gap < float.MaxValue && fall * dt < -gap) fall = -gap / dt;
					aside.y = 0;
					body.velocity = forward * (speed / count) + aside * 0.9f + Vector3.up * fall;
				}
				// A body without wheels moves only by its velocity and gets no gravity, unlike a
				// Unity Rigidbody, which falls by default.
				go.transform.position += body.velocity * dt;
			}

			List<Collider> all = Colliders(~0);
			HashSet<long> now = new HashSet<long>();
			foreach (Collider a in all)
			{
				if (!a.isTrigger) continue;
				Bounds ab = a.bounds;
				Rigidbody ar = a.attachedRigidbody;
				foreach (Collider b in all)
				{
					Rigidbody br = b.attachedRigidbody;
					// Any enabled collider overlapping a trigger counts, with or without a
					// Rigidbody on either side; Unity sends trigger messages only when at least
					// one of them has a Rigidbody.
					if (a == b || !a.enabled || !b.enabled || !ab.Intersects(b.bounds)) continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					if (!now.Add(key) || touching.Contains(key)) continue;
					Tell(a, b, ar);
					Tell(b, a, br);
				}
			}
			touching = now;
		}

		static void Tell(Collider self, Collider other, Rigidbody body)
		{
			if (self.destroyed || other.destroyed) return;
			Message(self.gameObject, other);
			if (body != null && body.gameObject != self.gameObject) Message(body.gameObject, other);
		}
		static void Message(GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send((MonoBehaviour)c, "OnTriggerEnter", other);
		}
	}
}
