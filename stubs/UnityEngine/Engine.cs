// Stand-in for the Unity player loop: scenes, script callbacks, coroutines, time, input, screen,
// PlayerPrefs and the log. Part of the plain Unity stand-in; the host program (example/) registers
// the scenes, runs the frames and feeds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		/// <summary>Unity's default fixed timestep: FixedUpdate runs once per 0.02 s of scaled game time.</summary>
		const float FixedStep = 0.02f;
		static float fixedTime;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static int building;
		public static int frameCount { get; private set; }

		internal static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed).ToArray();

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Runs a builder as a scene load does: Awake and OnEnable of what it makes wait until it is done.</summary>
		public static void Build(Action builder)
		{
			int first = behaviours.Count;
			building++;
			try { builder(); }
			finally { building--; }
			foreach (MonoBehaviour b in behaviours.Skip(first).ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Activate(b);
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject root in Objects.Where(g => g.transform.parent == null && !kept.Contains(g)))
				Destroy(root);
			Build(scenes[name]);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation { scene = name };
			loading.Add(op);
			return op;
		}

		/// <summary>One frame of 1/60 s real time.</summary>
		public static void Frame()
		{
			// Queued scene loads finish all at once at the start of the next Frame; Unity's
			// asynchronous load runs in the background over several frames.
			foreach (AsyncOperation op in loading.ToArray())
			{
				loading.Remove(op);
				LoadScene(op.scene);
				op.isDone = true;
			}
			frameCount++;
			// Each frame adds exactly 1/60 s times timeScale; Unity's deltaTime measures how long
			// the last frame really took.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// Goes up by 1/60 s a frame whatever the wall clock does, unlike Unity, where it reads
			// real elapsed time.
			Time.realtimeSinceStartup += FrameTime;

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
			for (; fixedTime + FixedStep <= Time.time; fixedTime += FixedStep) Each("FixedUpdate");
			Each("Update");
			Step(r => !(r.wait is WaitForEndOfFrame));
			Each("LateUpdate");
			Step(r => r.wait is WaitForEndOfFrame);
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		static void Each(string callback)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Call(b, callback, null);
		}

		/// <summary>Calls OnApplicationQuit and saves PlayerPrefs, as Unity does on quit.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed) Call(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Forgets every object, coroutine, input and setting: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Objects.Where(g => g.transform.parent == null)) Destroy(g);
			objects.Clear(); behaviours.Clear(); routines.Clear(); kept.Clear(); loading.Clear();
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Time.realtimeSinceStartup = 0; fixedTime = 0;
			frameCount = 0;
			Input.EndFrame(); Input.mouseButtonHeld = false;
			Screen.width = 1080; Screen.height = 1920;
			PlayerPrefs.file = null;
			PlayerPrefs.DeleteAll();
			RenderSettings.fogColor = Color.white; RenderSettings.ambientLight = Color.white;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (c.gameObject.activeInHierarchy) Activate(b);
			}
		}

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) kept.Add(g);
		}

		/// <summary>Awake on first activation (also for a disabled script), then OnEnable if enabled.</summary>
		static void Activate(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		static void Deactivate(MonoBehaviour b)
		{
			StopRoutines(r => r.owner == b);
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", null);
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (nowActive) Activate(b); else Deactivate(b);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (building > 0 || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b);
			else if (b.live) { b.live = false; Call(b, "OnDisable", null); }
		}

		/// <summary>
		/// Everything is removed at once, children first; Unity's Object.Destroy waits until after
		/// the current Update loop.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in g.components.ToArray()) Destroy(c);
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
				kept.Remove(g);
				return;
			}
			var component = (Component)o;
			// Only OnDisable runs for a destroyed script here; Unity would also call its
			// OnDestroy.
			if (component is MonoBehaviour b) { Deactivate(b); behaviours.Remove(b); }
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}

		internal static Object FindObjectOfType(Type t) =>
			Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(t.IsInstanceOfType);

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The script method of that name, private ones too, searched from the most derived class up.</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a script callback; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null || b.destroyed) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal class Routine : Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public int frame;
			public bool done;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			var r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopRoutines(Func<Routine, bool> which)
		{
			foreach (Routine r in routines.Where(which).ToArray()) { r.done = true; routines.Remove(r); }
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { r.done = true; routines.Remove(r); return; }
			r.wait = r.body.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
		}

		static void Step(Func<Routine, bool> phase)
		{
			foreach (Routine r in routines.Where(phase).ToArray())
			{
				if (r.done) continue;
				if (r.owner == null) { StopRoutines(x => x == r); continue; }
				bool ready = r.wait is WaitForEndOfFrame ? true
					: r.wait is WaitForSeconds w ? Time.time >= w.until
					: r.wait is AsyncOperation op ? op.isDone
					: r.wait is Routine inner ? inner.done
					: r.frame < frameCount;
				if (ready) Advance(r);
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>Waits in scaled time, so a timeScale of 0 holds it.</summary>
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) => Engine.LoadScene(name);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadSceneAsync(name);
	}

	public enum KeyCode { A = 97, M = 109, N = 110 }

	/// <summary>A pressed key counts as down and held for the one frame it is pressed in.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool mouseButtonHeld;
		public static void Press(KeyCode key) { pressed.Add(key); }
		internal static void EndFrame() { pressed.Clear(); }
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetKey(KeyCode key) => pressed.Contains(key);
		/// <summary>
		/// Only button 0 can read as held; in Unity the right and middle buttons (1 and 2) report
		/// too.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseButtonHeld;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size until set; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Held in memory; Save writes a plain key/value file that Load (the next start) reads.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		public static void Save()
		{
			// Without a path given to Load nothing is written, unlike Unity, whose Save always
			// stores the preferences.
			if (file == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
	}
}
