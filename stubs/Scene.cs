// Stand-in for Unity's engine (not Unity's code): cameras, colliders and raycasts, and the
// placeholders for what shows and sounds (nothing is drawn; audio prints the clip's name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A perspective camera whose field of view and aspect come from the screen.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.Objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		/// <summary>A point in camera space (z = depth) for a screen point.</summary>
		Vector3 View(Vector3 screen, float depth)
		{
			float x = (screen.x / pixelWidth * 2 - 1) * TanHalf * aspect, y = (screen.y / pixelHeight * 2 - 1) * TanHalf;
			return new Vector3(x * depth, y * depth, depth);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = transform.position + transform.rotation * View(position, nearClipPlane);
			return new Ray(near, near - transform.position);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * View(position, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (v.z == 0) return new Vector3(0, 0, 0);
			return new Vector3((v.x / (v.z * TanHalf * aspect) + 1) / 2 * pixelWidth, (v.y / (v.z * TanHalf) + 1) / 2 * pixelHeight, v.z);
		}

		internal Plane[] FrustumPlanes()
		{
			float tv = TanHalf, th = tv * aspect;
			Vector3 eye = transform.position, forward = transform.forward;
			Plane[] planes = new Plane[6];
			Vector3[] normals = { new Vector3(1, 0, th), new Vector3(-1, 0, th), new Vector3(0, 1, tv), new Vector3(0, -1, tv) };
			for (int i = 0; i < 4; i++) planes[i] = new Plane(transform.rotation * normals[i], eye);
			planes[4] = new Plane(forward, eye + forward * nearClipPlane);
			planes[5] = new Plane(-forward, eye + forward * farClipPlane);
			return planes;
		}
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far, normals pointing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	/// <summary>A box given by a centre and size in local space.</summary>
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
				return b;
			}
		}

		internal override bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformVector(ray.direction);
			Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < los[i] || os[i] > his[i]) return false;
					continue;
				}
				float a = (los[i] - os[i]) / ds[i], b = (his[i] - os[i]) / ds[i];
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			if (enter > exit || enter < 0) return false;
			distance = Vector3.Distance(transform.TransformPoint(o + d * enter), ray.origin);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active scene object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in Player.Objects)
			{
				if (!go.live) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					float d;
					if (col != null && col.enabled && !col.destroyed && col.Hit(ray, out d) && d <= maxDistance && d < hitInfo.distance)
						hitInfo = new RaycastHit { collider = col, distance = d };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(string name) { this.name = name; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; floats.TryGetValue(property, out v); return v; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; offsets.TryGetValue(property, out v); return v; }
	}

	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class RenderTexture : Object { }
	/// <summary>
	/// Blit has an empty body here, whereas Unity's Graphics.Blit draws the source texture into the
	/// destination through the material. No transition image is ever produced; only the material's
	/// own properties can be checked.
	/// </summary>
	public static class Graphics { public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { } }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class LineRenderer : Renderer { }
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public sealed class TextMesh : Component { public string text = ""; }

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		Color[] vertexColors;
		public Mesh(string name) { this.name = name; }
		public Color[] colors
		{
			// With no colours set, this getter gives one default (all-zero) colour per vertex.
			// Unity's Mesh.colors gives an empty array for a mesh that has no vertex colours. Like
			// Unity, the getter and setter both work on copies of the array.
			get { return (Color[])(vertexColors ?? new Color[vertices.Length]).Clone(); }
			set { vertexColors = (Color[])value.Clone(); }
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh own;
		/// <summary>This filter's own copy of the shared mesh, made on the first read.</summary>
		public Mesh mesh
		{
			get
			{
				if (own == null && sharedMesh != null) own = new Mesh(sharedMesh.name) { vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = sharedMesh.colors };
				return own;
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		/// <summary>
		/// Emit and Clear have empty bodies, unlike Unity's ParticleSystem, which spawns and
		/// removes particles. A test can only check that the component is present.
		/// </summary>
		public void Emit(int count) { }
		public void Clear() { }
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing: Play and PlayOneShot print the clip's name.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public float time
		{
			get { return isPlaying ? (Time.time - startedAt) % clip.length : 0; }
			set { startedAt = Time.time - value; }
		}
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startedAt = Time.time;
			Player.Print("sound " + clip.name + (mute ? " (muted)" : ""));
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { Player.Print("sound " + oneShot.name + (mute ? " (muted)" : "")); }
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip
	{
		public string name;
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	/// <summary>Plays clips of events: the first clip when enabled; each event is sent to the object when its time comes.</summary>
	public sealed class Animator : Behaviour
	{
		public AnimationClip[] clips = new AnimationClip[0];
		[NonSerialized] AnimationClip current;
		[NonSerialized] float played;

		public void Play(string stateName) { Play(stateName, -1, 0); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			current = Array.Find(clips, c => c.name == stateName);
			played = current == null ? 0 : normalizedTime * current.length;
		}

		void OnEnable() { if (clips.Length > 0) Play(clips[0].name); }

		void Update()
		{
			if (current == null) return;
			AnimationClip clip = current;
			float from = played, to = played + Time.deltaTime;
			played = to;
			foreach (AnimationEvent e in clip.events)
				if (e.time > from - (from == 0 ? 1e-6f : 0) && e.time <= to && current == clip && gameObject.activeInHierarchy)
					gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			if (current == clip && played >= clip.length) current = null;
		}
	}
}
