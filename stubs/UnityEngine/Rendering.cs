// Stand-in for Unity's camera, renderers, art assets, audio and animation: they hold their values
// and nothing is drawn; a camera projects points, audio prints when a clip starts, pauses or stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
				{
					Camera cam = go.tag == "MainCamera" && go.activeInHierarchy ? go.camera : null;
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		// The camera-space direction through a screen point, at depth 1.
		Vector3 Direction(float x, float y)
		{
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3((x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (y / Screen.height * 2 - 1) * t, 1);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = Direction(position.x, position.y);
			return new Ray(transform.position + transform.rotation * (d * nearClipPlane), transform.rotation * d);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Direction(position.x, position.y) * position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 unit = Direction(Screen.width, Screen.height);
			return new Vector3((p.x / (p.z * unit.x) + 1) / 2 * Screen.width, (p.y / (p.z * unit.y) + 1) / 2 * Screen.height, p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] slots;
		public Material material
		{
			get { if (slots == null) slots = new Material[] { new Material(name) }; return slots[0]; }
			set { if (slots == null) slots = new Material[1]; slots[0] = value; }
		}
		public Material[] materials
		{
			get { if (slots == null) material = material; return (Material[])slots.Clone(); }
			set { slots = (Material[])value.Clone(); }
		}
		// The box of the object's BoxCollider, else its scaled unit box.
		public Bounds bounds
		{
			get
			{
				BoxCollider box = GetComponent<BoxCollider>();
				return box != null ? box.bounds : new Bounds(transform.position, Collider.Abs(transform.lossyScale));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		bool playing;
		float startedAt;

		// A clip that does not loop ends after its length.
		public bool isPlaying { get { return playing && (loop || clip == null || Engine.unscaledTime - startedAt < clip.length); } }
		string ClipName { get { return clip != null ? clip.name : "(no clip)"; } }
		public void Play()
		{
			playing = true;
			startedAt = Engine.unscaledTime;
			Engine.Print("[audio] " + ClipName + " plays");
		}
		public void Pause()
		{
			if (isPlaying) Engine.Print("[audio] " + ClipName + " pauses");
			playing = false;
		}
		public void Stop()
		{
			if (isPlaying) Engine.Print("[audio] " + ClipName + " stops");
			playing = false;
		}
	}

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// Does nothing in this stub; Unity's Animation.Play starts the default clip.
		/// </summary>
		public void Play() { }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// Any name yields a state, created on first use, where Unity returns null for a
				// clip the Animation does not have.
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}
	}

	public class ParticleSystem : Component { }
}
