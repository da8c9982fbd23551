// Stand-in for Unity's player (not Unity's code): the scene list, the life cycle of objects and
// scripts, messages found by name, coroutines, timers and the frame loop. The host registers the
// scenes and drives the frames; the game's scripts only see Unity's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		internal static bool building, cloning;
		internal static int frame;

		/// <summary>Where printed lines, sounds, addresses and events go.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Exceptions thrown by scripts; like Unity, the frame goes on after one.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal sealed class Pending { public MonoBehaviour owner; public string method; public float at; }

		public static void Print(string line) { Output(line); }
		public static void Register(string scene, Action build) { scenes[scene] = build; }
		internal static void RequestLoad(string scene) { pendingScene = scene; }

		/// <summary>Scene objects in creation order, prefabs left out.</summary>
		public static IEnumerable<GameObject> Objects
		{
			get { foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.prefab) yield return go; }
		}
		public static IEnumerable<Transform> Children(Transform t) { return t.children.ToArray(); }

		/// <summary>Keeps an object and its hierarchy aside as a prefab: never awoken, updated or hit.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			go.live = false;
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Destroys everything, kept objects too, and turns the clock back: a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
			pendingScene = null;
			frame = 0;
			Time.Reset();
			Input.Reset();
		}

		/// <summary>Loads a scene now: the old one goes, the new one is built, then awoken.</summary>
		public static void Load(string scene)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			Application.loadedLevelName = scene;
			Time.LevelLoaded();
			Output("== " + scene);
			Action build;
			if (!scenes.TryGetValue(scene, out build)) { Output("no scene named " + scene); return; }
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.prefab && !go.live && go.activeInHierarchy) Activate(go, false);
		}

		public static void Frame()
		{
			frame++;
			Time.Advance();
			Behaviour[] list = behaviours.ToArray();
			foreach (Behaviour b in list)
				if (Running(b) && !b.started) { b.started = true; Call(b, "Start", new object[0]); }
			foreach (Behaviour b in list)
				if (Running(b) && b.started) Call(b, "Update", new object[0]);
			foreach (Pending p in invokes.ToArray())
				if (p.at <= Time.time && invokes.Remove(p) && p.owner) Call(p.owner, p.method, new object[0]);
			Resume(false);
			foreach (Behaviour b in list)
				if (Running(b) && b.started) Call(b, "LateUpdate", new object[0]);
			// OnRenderImage is called here with two new RenderTexture objects each frame, not with
			// the camera's rendered image as Unity's source texture.
			foreach (Behaviour b in list)
				if (b is Camera && Running(b))
					foreach (Component c in b.gameObject.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed)
							Call(c, "OnRenderImage", new object[] { new RenderTexture(), new RenderTexture() });
			Resume(true);
			// Destroy takes effect here only after LateUpdate, the OnRenderImage calls and the
			// end-of-frame coroutines, unlike Unity, where destruction waits until after the
			// Update loop but always happens before rendering.
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			Input.EndFrame();
			if (pendingScene != null) Load(pendingScene);
		}

		static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.go.live; }

		/// <summary>Runs a message found by name on the runtime type, public or not, most derived first.</summary>
		internal static object Call(Component target, string name, object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Output("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		static MethodInfo Find(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (int pass = 0; pass < 2 && found == null; pass++)
				for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(flags))
						if (m.Name == name && m.GetParameters().Length == (pass == 0 ? argc : 0)) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || !(c is Behaviour)) return;
			c.awoken = true;
			Call(c, "Awake", new object[0]);
			if (c.go.live && !c.destroyed && ((Behaviour)c).enabled) Call(c, "OnEnable", new object[0]);
		}

		static void Activate(GameObject go, bool recurse)
		{
			go.live = true;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.live || go.destroyed) return;
				if (c.destroyed || !(c is Behaviour)) continue;
				if (!c.awoken) Awaken(c);
				else if (((Behaviour)c).enabled) Call(c, "OnEnable", new object[0]);
			}
			if (recurse)
				foreach (Transform child in go.transform.children.ToArray()) Propagate(child.gameObject);
		}

		/// <summary>Brings an object's scripts in line with whether it is now active in the hierarchy.</summary>
		internal static void Propagate(GameObject go)
		{
			if (building || cloning || go.prefab || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now == go.live)
			{
				if (now) foreach (Transform child in go.transform.children.ToArray()) Propagate(child.gameObject);
				return;
			}
			if (now) { Activate(go, true); return; }
			go.live = false;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && c.awoken && ((Behaviour)c).enabled) Call(c, "OnDisable", new object[0]);
			routines.RemoveAll(r => ReferenceEquals(r.owner.go, go));
			foreach (Transform child in go.transform.children.ToArray()) Propagate(child.gameObject);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			// A coroutine on an inactive object gets null back here without any message, unlike
			// Unity, which logs an error that the game object is inactive.
			if (routine == null || !owner.go.live) return null;
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			bool more;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { Errors.Add(e); Output("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.wait = r.routine.Current;
			r.frame = frame;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.resumeAt = Time.time + w.seconds;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				bool atEnd = r.wait is WaitForEndOfFrame;
				if (atEnd != endOfFrame) continue;
				if (!atEnd && (r.frame == frame || (r.wait is WaitForSeconds && Time.time < r.resumeAt))) continue;
				Step(r);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			cloning = true;
			GameObject copy;
			try { copy = CloneTree(root.transform, null, map); } finally { cloning = false; }
			copy.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = position ?? root.transform.position;
			copy.transform.rotation = rotation ?? root.transform.rotation;
			if (!building) Propagate(copy);
			return map[original];
		}

		static GameObject CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(t.gameObject.name);
			go.live = false;
			go.active = t.gameObject.active;
			go.tag = t.gameObject.tag;
			if (parent != null) go.transform.parent = parent;
			map[t.gameObject] = go;
			map[t] = go.transform;
			foreach (Component c in t.gameObject.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in t.children) CloneTree(child, go.transform, map);
			return go;
		}

		/// <summary>
		/// Every instance field that is neither NonSerialized nor readonly is copied here, private
		/// ones included, unlike Unity's Instantiate, which copies only serialized fields and
		/// leaves private fields without SerializeField at their initial values in the clone.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		/// <summary>References into the cloned hierarchy point to the clone's counterparts; arrays and lists are copied.</summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object counterpart;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out counterpart) ? counterpart : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain class, stays shared between the
			// original and the clone here, whereas Unity gives the clone its own copy of a
			// serializable class.
			return value;
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (!obj) return;
			if (now) DestroyNow(obj);
			else if (!doomed.Contains(obj)) doomed.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// A Transform is silently left alone here, unlike Unity, which logs an error that
				// a Transform component cannot be destroyed.
				if (c is Transform) return;
				Leave(c);
				c.go.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) Leave(c);
			go.destroyed = true;
			go.live = false;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void Leave(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken)
			{
				if (b.go.live && b.enabled) Call(b, "OnDisable", new object[0]);
				Call(b, "OnDestroy", new object[0]);
			}
			c.destroyed = true;
			if (b != null) behaviours.Remove(b);
			routines.RemoveAll(r => ReferenceEquals(r.owner, c));
			invokes.RemoveAll(p => ReferenceEquals(p.owner, c));
		}
	}
}
