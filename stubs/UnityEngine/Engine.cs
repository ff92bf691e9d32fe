// Stand-in for Unity's engine: the player loop (life cycle by method name, coroutines, messages, levels, time).
// Engine.Levels, Engine.Step, Engine.Reset and Engine.Quitting are the host's side, which Unity keeps to itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The host's builder for each level, in build order.</summary>
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static bool Quitting { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string nextLevel;
		internal static AsyncOperation nextAsync;
		static bool building;
		static int frame;
		static double fixedTime;
		const float FRAME = 1f / 60, FIXED_STEP = 0.02f;

		/// <summary>One frame: Start, FixedUpdate and physics, Update, coroutines, then destruction and level loads.</summary>
		public static void Step()
		{
			frame++;
			Time.realtimeSinceStartup += FRAME;
			Time.time += FRAME * Time.timeScale;
			Input.NextFrame();
			foreach (Behaviour b in Live())
				if (!b.started && b.live) { b.started = true; Call(b, "Start", null, false); }
			while (fixedTime + FIXED_STEP <= Time.time + 1e-6)
			{
				fixedTime += FIXED_STEP;
				Time.deltaTime = FIXED_STEP;
				foreach (Behaviour b in Live()) if (b.started && b.live) Call(b, "FixedUpdate", null, false);
				foreach (Rigidbody2D body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
					body.Simulate(FIXED_STEP);
			}
			Time.deltaTime = FRAME * Time.timeScale;
			foreach (Behaviour b in Live()) if (b.started && b.live) Call(b, "Update", null, false);
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.frame < frame && co.Ready()) Advance(co);
			EndOfFrame();
			Input.Clear();
		}

		/// <summary>Destroys every object and clears time and input, as a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Roots()) DestroyNow(g);
			objects.Clear(); doomed.Clear(); routines.Clear();
			nextLevel = null; nextAsync = null; Quitting = false;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0; Time.timeScale = 1; fixedTime = 0;
			Application.loadedLevelName = null;
			Input.Reset();
		}

		/// <summary>The objects at the top of the hierarchy, for the host's listing.</summary>
		public static List<GameObject> Roots() { return objects.Where(g => g.transform.parent == null).ToList(); }

		static List<Behaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
		}

		static void EndOfFrame()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(o);
			}
			if (nextLevel == null) return;
			string level = nextLevel;
			AsyncOperation async = nextAsync;
			nextLevel = null; nextAsync = null;
			foreach (GameObject g in Roots().Where(g => !g.kept)) DestroyNow(g);
			building = true;
			Levels[level]();
			building = false;
			Application.loadedLevelName = level;
			foreach (GameObject g in Roots()) SyncTree(g);
			if (async != null) { async.progress = 1; async.isDone = true; }
			int index = Levels.Keys.ToList().IndexOf(level);
			foreach (Behaviour b in Live()) if (b.live) Call(b, "OnLevelWasLoaded", index, true);
		}

		/// <summary>Brings a component's life cycle in line with its object's state: Awake, OnEnable, OnDisable.</summary>
		internal static void Sync(Component c)
		{
			Behaviour b = c as Behaviour;
			if (building || b == null || c.destroyed || c.gameObject == null) return;
			bool active = c.gameObject.activeInHierarchy;
			if (active && !b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			bool shouldLive = active && b.isEnabled;
			if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable", null, false); }
			else if (!shouldLive && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			if (!active) StopCoroutines(b);
		}

		internal static void Change(GameObject root, Action change)
		{
			change();
			SyncTree(root);
		}

		static void SyncTree(GameObject root)
		{
			foreach (GameObject g in root.Tree().ToList())
				foreach (Component c in g.components.ToList()) Sync(c);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null) { Component c = (Component)o; Dispose(c); c.gameObject.components.Remove(c); return; }
			foreach (Component c in g.components.ToList()) Dispose(c);
			foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
			g.destroyed = g.transform.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		static void Dispose(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			if (b != null && b.awoken) Call(b, "OnDestroy", null, false);
			c.destroyed = true;
			if (b != null) StopCoroutines(b);
		}

		/// <summary>Clones a hierarchy; references into it, in fields and arrays, point at the clones.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			building = wasBuilding;
			SyncTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				Component clone = copy.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)clone).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.parent = copy.transform;
				t.localPosition = child.localPosition;
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object clone) ? clone : value;
			Array array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}

		/// <summary>SendMessage: the method of that name on every MonoBehaviour of an active object.</summary>
		internal static void Send(GameObject target, string method, object value, bool hasValue)
		{
			if (!target.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
				received |= Call(mb, method, value, hasValue);
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver! (" + target.name + ")");
		}

		/// <summary>Calls a method by name, private ones too; one that returns IEnumerator runs as a coroutine.</summary>
		static bool Call(Behaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type type = ps[0].ParameterType;
				args = new[] { hasValue && (value == null || type.IsInstanceOfType(value)) ? value : type.IsValueType ? Activator.CreateInstance(type) : null };
			}
			try
			{
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.frame = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { co.done = true; routines.Remove(co); return; }
			co.wait = co.routine.Current;
			WaitForSeconds seconds = co.wait as WaitForSeconds;
			if (seconds != null) co.until = Time.time + seconds.seconds;
		}

		static void StopCoroutines(Behaviour owner, IEnumerator routine = null)
		{
			foreach (Coroutine co in routines.Where(r => ReferenceEquals(r.owner, owner) && (routine == null || r.routine == routine)).ToList()) { co.done = true; routines.Remove(co); }
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) { if (routine != null) StopCoroutines(owner, routine); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>Virtual time: it moves only with Engine.Step, so a run repeats exactly.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The load happens at the end of the frame; the last call in a frame wins.
		public static void LoadLevel(string name) { Engine.nextLevel = name; Engine.nextAsync = null; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			// The operation completes at the end of the same frame, with progress jumping from 0
			// to 1, whereas Unity loads asynchronously over later frames.
			return Engine.nextAsync = new AsyncOperation();
		}

		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quitting = true; }
	}
}
