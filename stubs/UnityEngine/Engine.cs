// Plain stand-in for the Unity player's frame loop: levels built by builders the host registers,
// a fixed frame of 1/60 s of simulated time, Awake/OnEnable/Start/Update, coroutines, Invoke,
// deferred Destroy, LoadLevel at the end of the frame, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60f;
		public static Action<string> log = Console.WriteLine;
		public static bool quit;
		public static int loadedLevel = -1;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static List<MonoBehaviour> pendingAwake;
		static readonly List<Object> toDestroy = new List<Object>();
		static int levelToLoad = -1;

		public static void RegisterLevel(int level, Action builder) { builders[level] = builder; }

		// Clears every object and every setting, as a new run of the player would start.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) g.destroyed = true;
			objects.Clear();
			builders.Clear();
			toDestroy.Clear();
			pendingAwake = null;
			levelToLoad = loadedLevel = -1;
			quit = false;
			log = Console.WriteLine;
			Time.Reset();
			Input.Reset();
			Screen.width = 800;
			Screen.height = 600;
			PlayerPrefs.Reset();
			AudioListener.volume = 1f;
			Random.InitState(0);
		}

		public static void LoadLevel(int level)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.keptOnLoad && !g.destroyed) DestroyNow(g);
			List<GameObject> kept = objects.ToList();
			loadedLevel = level;
			pendingAwake = new List<MonoBehaviour>();
			builders[level]();
			List<MonoBehaviour> made = pendingAwake;
			pendingAwake = null;
			foreach (MonoBehaviour m in made) if (!m.destroyed) Awake(m);
			foreach (GameObject g in kept)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) Messages.Send(m, "OnLevelWasLoaded", level);
		}

		internal static void RequestLevel(int level) { levelToLoad = level; }

		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / frameTime); n > 0 && !quit; n--) Frame();
		}

		public static void Frame()
		{
			Time.Advance(frameTime);
			Input.BeginFrame();
			List<MonoBehaviour> live = Behaviours().ToList();
			foreach (MonoBehaviour m in live)
			{
				if (!Runs(m)) continue;
				if (!m.started)
				{
					m.started = true;
					Messages.Send(m, "Start", null);
				}
				// Only Start and Update are sent here; FixedUpdate and LateUpdate, which the Unity
				// player also calls, are never sent.
				if (Runs(m)) Messages.Send(m, "Update", null);
			}
			foreach (Animation a in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Animation>().ToList())
				if (a.enabled) a.Tick();
			foreach (MonoBehaviour m in Behaviours().ToList())
			{
				if (m.destroyed || !m.gameObject.activeInHierarchy) continue;
				foreach (Invocation i in m.invokes.ToList())
				{
					if (i.due > Time.time || !m.invokes.Contains(i)) continue;
					if (i.rate < 0f) m.invokes.Remove(i); else i.due += Mathf.Max(i.rate, frameTime);
					Messages.Send(m, i.method, null);
				}
				foreach (Routine r in m.routines.ToList()) if (Ready(r)) Step(r);
			}
			foreach (MonoBehaviour m in Behaviours().ToList())
				foreach (Routine r in m.routines.ToList()) if (r.waiting is WaitForEndOfFrame) Step(r);
			Input.EndFrame();
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				LoadLevel(level);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => !m.destroyed);
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static bool Ready(Routine r)
		{
			if (r.done || r.frame >= Time.frameCount) return false;
			switch (r.waiting)
			{
				case null: return true;
				case WaitForSeconds w: return Time.time >= r.resumeAt;
				case WWW www: return www.Wait();
				case Coroutine c: return c.done;
				// A yield of any value not matched above, such as 0, leaves the coroutine waiting
				// for good (WaitForEndOfFrame is stepped later in Frame instead); Unity resumes
				// such a coroutine on the next frame, as it does for null.
				default: return false;
			}
		}

		internal static void Step(Routine r)
		{
			if (r.owner.destroyed || !r.body.MoveNext())
			{
				r.done = r.handle.done = true;
				r.owner.routines.Remove(r);
				return;
			}
			r.waiting = r.body.Current;
			r.frame = Time.frameCount;
			if (r.waiting is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
		}

		internal static void Made(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			if (pendingAwake != null) pendingAwake.Add(m); else Awake(m);
		}

		static void Awake(MonoBehaviour m)
		{
			m.awoken = true;
			// Awake is sent here even while the object is inactive; the Unity engine delays it
			// until the object first becomes active.
			Messages.Send(m, "Awake", null);
			if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Messages.Send(m, "OnEnable", null);
		}

		internal static void Enabled(GameObject g)
		{
			foreach (GameObject o in g.Hierarchy().ToList())
				if (o.activeInHierarchy)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && m.enabled && !m.destroyed) Messages.Send(m, "OnEnable", null);
		}

		internal static void Disabled(GameObject g)
		{
			foreach (GameObject o in g.Hierarchy().ToList())
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour m && m.awoken && !m.destroyed)
					{
						m.routines.Clear();
						if (m.enabled) Messages.Send(m, "OnDisable", null);
					}
		}

		internal static void Destroy(Object o, bool immediate)
		{
			if (!o) return;
			if (immediate || !(o is GameObject || o is Component)) DestroyNow(o);
			else if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (GameObject part in g.Hierarchy().Reverse().ToList())
				{
					foreach (Component c in part.components.ToArray()) Gone(c);
					part.destroyed = true;
					objects.Remove(part);
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				Gone(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Gone(Component c)
		{
			if (c is MonoBehaviour m && m.awoken)
			{
				if (m.enabled && m.gameObject.activeInHierarchy) Messages.Send(m, "OnDisable", null);
				Messages.Send(m, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// A collision or trigger that the physics engine would report, handed in by the host; as in the
		// engine, it reaches the scripts of an active object even while they are disabled.
		public static void Contact(GameObject target, string message, object info)
		{
			if (target && target.activeInHierarchy)
				foreach (Component c in target.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) Messages.Send(m, message, info);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1f;
		public static int frameCount;

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			// Real time advances by the same fixed step, not by the wall clock as in Unity.
			realtimeSinceStartup += step;
		}
		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	// Instantiate: a deep copy of a GameObject's hierarchy with its components; references inside
	// the copied hierarchy point at the copies, lists and arrays are copied.
	internal static class Cloner
	{
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original)
		{
			GameObject top = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			foreach (GameObject src in top.Hierarchy().ToList())
			{
				GameObject dst = new GameObject(src == top ? src.name + "(Clone)" : src.name, true)
				{ tag = src.tag, layer = src.layer, isStatic = src.isStatic, activeSelf = src.activeSelf };
				map[src] = dst;
				foreach (Component c in src.components.Where(c => !c.destroyed))
				{
					// Every field is copied, including private ones not marked to serialize;
					// Unity's Instantiate copies only serialized fields and leaves the others at
					// their initial values.
					Component copy = (Component)memberwise.Invoke(c, null);
					copy.gameObject = dst;
					if (copy is Transform t) dst.SetTransform(t);
					dst.components.Add(copy);
					map[c] = copy;
					copies.Add(copy);
				}
			}
			foreach (Component copy in copies)
			{
				for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.FieldType.IsPrimitive && !f.FieldType.IsEnum) f.SetValue(copy, Remap(f.GetValue(copy), map));
				copy.OnCloned();
			}
			Transform root = ((GameObject)map[top]).transform;
			root.parentField = null;
			root.localPosition = top.transform.position;
			root.localRotation = top.transform.rotation;
			foreach (Component copy in copies) Engine.Made(copy);
			return (Object)map[original];
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object copy)) return copy;
			if (value is Array a && !a.GetType().GetElementType().IsValueType)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList b = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) b.Add(Remap(item, map));
				return b;
			}
			return value;
		}
	}
}
