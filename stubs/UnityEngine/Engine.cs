// Stand-in of the Unity engine, not the engine: the frame loop, script messages, coroutines and
// scene loads. Engine holds the calls that only the host and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string sceneToLoad;
		static bool loading;
		internal static double time;
		static int frameCount;

		public static string SceneName { get; private set; }

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Makes an object a template (a prefab): it is never live, only copied.
		public static GameObject Prefab(GameObject go)
		{
			roots.Remove(go);
			go.inWorld = false;
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.keep)
					Kill(go);
			SceneName = name;
			loading = true;
			try {
				scenes[name]();
			} finally {
				loading = false;
			}
			foreach (GameObject go in roots.ToArray())
				Wake(go);
		}

		// Destroys every object and clears time, keys and preferences, so that a test starts anew.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				Kill(go);
			toDestroy.Clear();
			sceneToLoad = null;
			time = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.down.Clear();
			PlayerPrefs.values.Clear();
			Physics2D.touching.Clear();
		}

		public static void HoldKey(KeyCode key)
		{
			if (Input.held.Add(key))
				Input.down.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.held.Remove(key);
		}

		// Every live object, children included; all of them or the active ones only.
		public static List<GameObject> Live(bool inactiveToo)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray())
				Collect(go.transform, inactiveToo, list);
			return list;
		}

		static void Collect(Transform t, bool inactiveToo, List<GameObject> list)
		{
			if (t.gameObject.destroyed || !inactiveToo && !t.gameObject.activeSelf)
				return;
			list.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++)
				Collect(t.GetChild(i), inactiveToo, list);
		}

		public static void Frame()
		{
			// Each frame is a fixed 0.02 seconds scaled by timeScale, and FixedUpdate runs exactly
			// once per frame. Unity instead measures deltaTime from the real clock and runs
			// FixedUpdate zero or more times on its own fixed step.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			frameCount++;
			foreach (MonoBehaviour mb in Scripts(false))
				if (!mb.started) {
					mb.started = true;
					Send(mb, "Start", null);
				}
			Call("FixedUpdate");
			Physics2D.Step();
			Call("Update");
			foreach (MonoBehaviour mb in Scripts(true))
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (!c.stopped && c.frame < frameCount && (c.www != null ? c.www.isDone : time >= c.until - 1e-6))
						Step(mb, c);
			while (toDestroy.Count > 0 || sceneToLoad != null) {
				foreach (Object o in toDestroy.ToArray())
					Kill(o);
				toDestroy.Clear();
				if (sceneToLoad != null) {
					string name = sceneToLoad;
					sceneToLoad = null;
					LoadScene(name);
				}
			}
			Input.down.Clear();
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in Scripts(true))
				if (mb.enabled && mb.gameObject.active && !mb.destroyed)
					Send(mb, message, null);
		}

		static List<MonoBehaviour> Scripts(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live(false))
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled && (mb.started || !startedOnly))
						list.Add(mb);
			return list;
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type t = type; found == null && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == parameters)
							found = m;
				methods[key] = found;
			}
			return found;
		}

		// Calls a script's method by name, private ones included, as the engine's messages do.
		internal static void Send(MonoBehaviour mb, string message, object arg)
		{
			MethodInfo m = Method(mb.GetType(), message, arg == null ? 0 : 1);
			if (m == null)
				return;
			try {
				m.Invoke(mb, arg == null ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		// Awake, once, for every script of a live and active object and of its active children.
		internal static void Wake(GameObject go)
		{
			if (loading || !go.live || !go.active)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake", null);
				}
			for (int i = 0; i < go.transform.childCount; i++)
				Wake(go.transform.GetChild(i).gameObject);
		}

		internal static Coroutine Run(MonoBehaviour mb, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, name = name };
			mb.coroutines.Add(c);
			Step(mb, c);
			return c;
		}

		static void Step(MonoBehaviour mb, Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				more = false;
			}
			c.www = null;
			c.until = time;
			c.frame = frameCount;
			if (!more) {
				mb.coroutines.Remove(c);
			} else if (c.routine.Current is WaitForSeconds w) {
				c.until = time + w.seconds;
			} else if (c.routine.Current is WWW www) {
				c.www = www;
			}
		}

		// Deactivating an object stops the coroutines of its scripts and of its children's.
		internal static void StopCoroutines(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb) {
					foreach (Coroutine r in mb.coroutines)
						r.stopped = true;
					mb.coroutines.Clear();
				}
			for (int i = 0; i < go.transform.childCount; i++)
				StopCoroutines(go.transform.GetChild(i).gameObject);
		}

		internal static void Destroy(Object obj)
		{
			toDestroy.Add(obj);
		}

		internal static void LoadLevel(string name)
		{
			sceneToLoad = name;
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb)
					mb.coroutines.Clear();
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.transform.parent != null)
				go.transform.parent = null;
			roots.Remove(go);
			Bury(go);
		}

		static void Bury(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour mb)
					mb.coroutines.Clear();
			}
			for (int i = 0; i < go.transform.childCount; i++)
				Bury(go.transform.GetChild(i).gameObject);
		}

		// Copies an object with its children and components; a reference to something inside the
		// copied hierarchy points at its copy.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			for (int i = 0; i < original.transform.childCount; i++)
				CloneTree(original.transform.GetChild(i).gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
			// Every instance field declared below MonoBehaviour, Behaviour or Component is copied,
			// private and non-serialized ones included. Unity's cloning copies only serialized
			// fields and leaves the rest at their defaults.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					f.SetValue(to, value);
				}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Only these five keys exist here, so any other key that Unity defines, such as Space, neither
	/// parses nor compiles.
	/// </summary>
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		// There is no browser or store here: the address is printed.
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are cleared by Reset, never written to disk, unlike
		/// Unity's PlayerPrefs, which persist between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing here, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
