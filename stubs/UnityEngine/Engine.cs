// Engine stand-in: the frame loop, scenes, assets, time, input, player preferences and the log.
// The host drives it: it registers scenes and assets, sets input and ticks frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(GameObject target, string method, float at)> events = new List<(GameObject, string, float)>();
		internal static readonly List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static object pendingLevel;
		internal static bool loading;
		static List<(System.Reflection.FieldInfo field, object value)> statics;
		static double fixedTime;

		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;
		public static float UnscaledTime { get; private set; }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.live); }
		// The scene's objects, active or not.
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed && !g.asset).ToList(); } }

		public static void RegisterScene(string name, System.Action build) { scenes.Add((name, build)); }
		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

		// Holds a GameObject as an asset (a prefab): outside every scene, never updated or found.
		public static T Prefab<T>(T root) where T : Object
		{
			var go = root as GameObject ?? (root as Component).gameObject;
			foreach (var g in go.Subtree()) g.asset = true;
			go.activeSelfField = true;
			return root;
		}

		// The host's animator events: after trigger T, message M to the animator's object in s unscaled seconds.
		internal static void AnimatorTrigger(Animator animator, string trigger)
		{
			events.RemoveAll(e => e.target == animator.gameObject);
			foreach (var e in animator.events.Where(e => e.trigger == trigger))
				events.Add((animator.gameObject, e.message, UnscaledTime + e.seconds));
		}

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.time + t)); }
		internal static void Invoke(MonoBehaviour mb, string method, float t) { invokes.Add((mb, method, Time.time + t)); }
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.target == mb && i.method == method);
		}
		internal static void LoadLevel(object level) { pendingLevel = level; }

		// Runs a coroutine up to its next yield.
		internal static void Step(MonoBehaviour mb, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + " coroutine)"); more = false; }
			if (!more) { mb.coroutines.Remove(routine); mb.waits.Remove(routine); return; }
			mb.waits[routine] = (routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1, Time.frameCount);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.live; }
		static void Each(string method)
		{
			foreach (var b in behaviours.ToList())
				if (Runs(b) && b.started) b.Call(method);
		}

		// One frame: Starts, fixed steps with their contacts, Update, coroutines and invokes,
		// LateUpdate, OnGUI, animator events, destroys, then a pending scene load.
		public static void Tick(float dt)
		{
			UnscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			RunStarts();
			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.ContactStep();
			}
			Time.deltaTime = frameDelta;
			Each("Update");
			foreach (var b in behaviours.ToList())
				foreach (var r in b.coroutines.ToList())
					if (!b.destroyed && b.gameObject.live && b.waits.TryGetValue(r, out var w) && w.at <= Time.time && w.frame < Time.frameCount && b.coroutines.Contains(r))
						Step(b, r);
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.target) i.target.Call(i.method);
			}
			Each("LateUpdate");
			GUI.labels.Clear();
			Each("OnGUI");
			foreach (var e in events.Where(e => e.at <= UnscaledTime).ToList())
			{
				events.Remove(e);
				if (e.target) e.target.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
			}
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				if (d.target) d.target.DestroyNow();
			}
			Sweep();
			Input.EndFrame();
			if (pendingLevel != null) LoadPending();
		}

		// Starts of the scripts that are due one, as before the next Update.
		public static void RunStarts()
		{
			List<MonoBehaviour> pending;
			while ((pending = behaviours.Where(b => !b.started && Runs(b)).ToList()).Count > 0)
				foreach (var b in pending)
				{
					if (b.started || !Runs(b)) continue;
					b.started = true;
					b.Call("Start");
				}
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void LoadPending()
		{
			var level = pendingLevel;
			pendingLevel = null;
			int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene '" + level + "' couldn't be loaded: no such scene"); return; }
			foreach (var g in objects.Where(g => !g.asset && g.transform.parent == null && !g.keep).ToList()) g.DestroyNow();
			Sweep();
			destroys.Clear();
			invokes.RemoveAll(x => !x.target);
			Application.loadedLevelName = scenes[index].name;
			Debug.Log("[scene] " + scenes[index].name);
			loading = true;
			try { scenes[index].build(); }
			finally { loading = false; }
			// Awake and OnEnable once the whole scene is built, as after a scene's deserialization.
			foreach (var b in Live().SelectMany(g => g.GetComponents<Behaviour>()).Where(b => !b.awake).ToList())
				if (!b.destroyed && b.gameObject.live) b.Wake();
		}

		// Back to a blank engine, as a new run of the program: every object, asset, scene, preference
		// and the log are gone, and the scripts' static fields are back at their first values.
		public static void Reset()
		{
			foreach (var g in objects.ToList()) if (!g.destroyed) g.DestroyNow();
			RestoreStatics();
			objects.Clear(); behaviours.Clear(); destroys.Clear(); invokes.Clear(); events.Clear();
			scenes.Clear(); assets.Clear(); Log.Clear(); GUI.labels.Clear();
			pendingLevel = null; fixedTime = 0; QuitRequested = false; UnscaledTime = 0;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.Clear(); PlayerPrefs.DeleteAll(); AudioListener.volume = 1;
			Physics.Clear(); AndroidJavaObject.Reset();
			Application.loadedLevelName = "";
		}

		static void RestoreStatics()
		{
			if (statics == null)
			{
				foreach (var a in System.AppDomain.CurrentDomain.GetAssemblies())
					foreach (var r in a.GetReferencedAssemblies()) System.Reflection.Assembly.Load(r);
				var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
				statics = System.AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
					.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
					.SelectMany(t => t.GetFields(flags)).Where(f => !f.IsInitOnly && !f.IsLiteral)
					.Select(f => (f, f.GetValue(null))).ToList();
			}
			foreach (var (field, value) in statics) field.SetValue(null, value);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// smoothDeltaTime just returns the raw deltaTime with no smoothing, unlike Unity, which
		/// averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	/// <summary>
	/// Only None and Escape exist here, unlike Unity's KeyCode, which lists every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	// Input the host sets for the next frame; downs and ups last one frame.
	public static class Input
	{
		static Touch[] next = new Touch[0], current = new Touch[0];
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<(string name, bool press)> queued = new List<(string, bool)>();

		public static void SetTouches(params Touch[] touches) { next = touches; }
		public static void Press(string keyOrButton) { queued.Add((keyOrButton, true)); }
		public static void Release(string keyOrButton) { queued.Add((keyOrButton, false)); }

		internal static void BeginFrame()
		{
			current = next; next = new Touch[0];
			foreach (var (name, press) in queued)
				if (press) { held.Add(name); down.Add(name); } else { held.Remove(name); up.Add(name); }
			queued.Clear();
		}
		internal static void EndFrame() { current = new Touch[0]; down.Clear(); up.Clear(); }
		internal static void Clear() { EndFrame(); next = new Touch[0]; held.Clear(); queued.Clear(); }

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is a fixed 800 by 480 held in writable fields, unlike Unity, where width
		/// and height are read-only and give the actual screen's size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android, whatever the program runs on, unlike Unity, which
		/// reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		/// <summary>
		/// OpenURL only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[url] " + url); }
		/// <summary>
		/// Quit only logs and sets Engine.QuitRequested, so the program keeps running until the
		/// host stops ticking, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("[quit]"); Engine.QuitRequested = true; }
	}

	// Player preferences, in memory.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Preferences live only in memory and Engine.Reset wipes them, unlike Unity, which saves
		/// them between runs.
		/// </summary>
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			var line = message == null ? "Null" : message.ToString();
			Engine.Log.Add(line);
			System.Console.WriteLine(line);
		}
		/// <summary>
		/// An error goes into the same log as plain messages, marked only by an "Error: " prefix,
		/// unlike Unity, which records it as an error-type message.
		/// </summary>
		public static void LogError(object message) { Log("Error: " + message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Load finds only assets the host registered with RegisterAsset under the exact same path,
		/// unlike Unity, which loads from Resources folders.
		/// </summary>
		public static Object Load(string path) { return Engine.assets.TryGetValue(path, out var o) ? o : null; }
		public static Object Load(string path, System.Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		/// <summary>
		/// UnloadUnusedAssets does nothing and returns nothing, unlike Unity, which frees
		/// unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();
		/// <summary>
		/// Label draws nothing and only records the text, unlike Unity, which draws it; Tick clears
		/// the list before each OnGUI pass.
		/// </summary>
		public static void Label(Rect position, string text) { labels.Add(text); }
	}
}
