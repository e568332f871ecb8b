// The program's start: registers the scenes in build order, loads scene 0 and runs typed commands
// from standard input, one a line, until EOF or quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The scene is loaded and ticked once before any command is read, so the first command
		// sees a running scene.
		Start();
		string line;
		// The quit flag is checked before reading, so after `quit` (or a tick that sets the flag)
		// no further line is consumed.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Commands.Run(line);
	}

	// A blank engine with every scene registered and scene 0 loaded.
	public static void Start()
	{
		Engine.Reset();
		// Scenes are registered before LoadLevel(0), because index 0 refers to the registered
		// build order.
		Scenes.Register();
		Application.LoadLevel(0);
		Commands.Frames(1);
	}
}

public static class Commands
{
	/// <summary>
	/// A fixed tick of 1/30 s; `wait` converts seconds at 30 frames a second, so `wait 1` gives 30
	/// ticks.
	/// </summary>
	public const float Frame = 1 / 30f;
	static readonly CultureInfo C = CultureInfo.InvariantCulture;

	public static void Frames(int n)
	{
		// Stops early if a tick sets QuitRequested, so the remaining frames are not run.
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Tick(Frame);
	}

	public static void Run(string line)
	{
		// Splitting drops empty entries, so "  tap   Play " becomes ["tap", "Play"].
		var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		// Any failure, such as a missing argument, a parse error or a thrown ArgumentException, is
		// printed as an error line and the read loop goes on.
		try { Execute(a); }
		catch (Exception e) { Print("error: " + e.Message); }
	}

	static void Execute(string[] a)
	{
		switch (a[0])
		{
			case "wait": Frames((int)Math.Round(F(a[1]) * 30)); break;
			case "frames": Frames(int.Parse(a[1])); break;
			case "tap": Tap(a[1]); break;
			case "hold": Hold(a[1], F(a[2])); break;
			case "drag": Drag(a[1], F(a[2]), F(a[3])); break;
			// Each argument is x,y,phase,fingerId, for example `touch 100,200,began,0
			// 300,200,moved,1`; the phase is matched without regard to case.
			case "touch":
				SetTouches(a.Skip(1).Select(t => t.Split(',')).Select(p => new Touch
				{
					position = new Vector2(F(p[0]), F(p[1])),
					phase = Enum.Parse<TouchPhase>(p[2], true),
					fingerId = int.Parse(p[3])
				}).ToArray());
				break;
			// The key name is parsed case-insensitively and pressed under its enum spelling, so
			// `key space` presses "Space".
			case "key": Press(Enum.Parse<KeyCode>(a[1], true).ToString()); break;
			case "button": Press(a[1]); break;
			// Every word after the method name is joined into one string argument.
			case "click": Click(Object(a[1]), a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
			case "move":
				var moved = Object(a[1]).transform;
				moved.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
				Frames(1);
				Print(moved.name + " at " + moved.position);
				break;
			case "set": Member(a[1], string.Join(" ", a.Skip(2))); break;
			case "show": Member(a[1], null); break;
			case "prefs":
				if (a.Length > 2)
				{
					// A value that parses as an int is stored as an int, otherwise as a string;
					// `prefs Level 3` stores int 3, and `prefs` with a key alone only lists all
					// prefs.
					if (int.TryParse(a[2], out int i)) PlayerPrefs.SetInt(a[1], i); else PlayerPrefs.SetString(a[1], a[2]);
					Frames(1);
				}
				foreach (var p in PlayerPrefs.All) Print(p.Key + " = " + p.Value);
				break;
			case "scene": Print("scene " + Application.loadedLevelName); break;
			case "load": Application.LoadLevel(a[1]); Frames(1); Engine.RunStarts(); break;
			case "quit": Engine.QuitRequested = true; break;
			default: Print("error: unknown command " + a[0]); break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, C); }
	static void Print(string s) { Debug.Log(s); }

	// The active object of that name, else an inactive one.
	public static GameObject Object(string name) { return Named(name) ?? throw new ArgumentException("no object " + name); }
	static GameObject Named(string name) { return GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(g => g.name == name); }

	static void Press(string name)
	{
		// Down and up fall in separate frames, so scripts see the button held for exactly one
		// frame.
		Input.Press(name); Frames(1);
		Input.Release(name); Frames(1);
	}

	// The screen point of a collider named so, lifted by up x its half height, through the first
	// camera whose ray hits it first.
	public static Vector2 ScreenPoint(string name, float up = 0)
	{
		// Cameras are tried in Engine.Objects order, so the earliest-created enabled camera that
		// hits the target wins.
		var cameras = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
		foreach (var target in Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
			foreach (var cam in cameras)
			{
				// The point is lifted along the camera's up axis by up times half the collider's
				// world height; for a 3.4-high wheel at scale 1 and up 0.5, that is 0.85 above the
				// centre.
				var p = cam.WorldToScreenPoint(target.transform.position + cam.transform.up * (up * Vector3.Scale(target.size, target.transform.lossyScale).y / 2));
				bool onScreen = p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
				// The point must lie on screen and the ray's first hit must be this very collider;
				// a button hidden behind another collider is skipped for that camera.
				if (onScreen && Physics.Raycast(cam.ScreenPointToRay(p), out var hit) && hit.collider == target) return p;
			}
		throw new ArgumentException("no camera sees " + name);
	}

	static readonly System.Collections.Generic.Dictionary<int, Vector2> fingers = new System.Collections.Generic.Dictionary<int, Vector2>();

	// Touches for one frame; each finger's delta is its move since its last touch.
	static void SetTouches(params Touch[] touches)
	{
		for (int i = 0; i < touches.Length; i++)
		{
			var t = touches[i];
			// The fingers map persists across commands; a Began touch, or a finger with no earlier
			// position, keeps a zero delta.
			if (t.phase != TouchPhase.Began && fingers.TryGetValue(t.fingerId, out var last)) t.deltaPosition = t.position - last;
			fingers[t.fingerId] = t.position;
			touches[i] = t;
		}
		Input.SetTouches(touches);
		Frames(1);
	}

	/// <summary>
	/// tap, hold and drag always use finger 0.
	/// </summary>
	static void Touches(Vector2 p, TouchPhase phase) { SetTouches(new Touch { position = p, phase = phase }); }

	static void Tap(string name)
	{
		var p = ScreenPoint(name);
		Touches(p, TouchPhase.Began);
		Touches(p, TouchPhase.Ended);
		// After the touches, OnMouseUp goes only to an active object of that name, since
		// GameObject.Find skips inactive ones.
		var target = GameObject.Find(name);
		if (target) target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
	}

	static void Hold(string name, float seconds)
	{
		var p = ScreenPoint(name);
		Touches(p, TouchPhase.Began);
		// `hold Wheel 1` sends Began, then 29 Stationary, then Ended, 31 frames in all.
		for (int i = 1; i < (int)Math.Round(seconds * 30); i++) Touches(p, TouchPhase.Stationary);
		Touches(p, TouchPhase.Ended);
	}

	// A drag begins halfway between the centre and the top of NAME, as a finger on a wheel's rim.
	static void Drag(string name, float dx, float dy)
	{
		var p = ScreenPoint(name, 0.5f);
		// The drag is split into ten equal steps; `drag Wheel 100 0` moves 10 pixels a frame over
		// 12 frames, Began and Ended included.
		var step = new Vector2(dx / 10, dy / 10);
		Touches(p, TouchPhase.Began);
		for (int i = 0; i < 10; i++) { p += step; Touches(p, TouchPhase.Moved); }
		Touches(p, TouchPhase.Ended);
	}

	// A UI button's OnClick: the first component of the object with that public method.
	public static void Click(GameObject target, string method, string arg)
	{
		// Components are searched in GetComponents order, and the first with a public method of
		// that name is used.
		var match = target.GetComponents<Component>().Select(c => (c, m: c.GetType().GetMethod(method)))
			.FirstOrDefault(x => x.m != null);
		if (match.m == null) throw new ArgumentException(target.name + " has no method " + method);
		Engine.RunStarts();
		// A method with parameters gets the joined argument, or null when none was given.
		match.m.Invoke(match.c, match.m.GetParameters().Length == 0 ? null : new object[] { arg });
		Frames(1);
	}

	// TARGET: Object, Object.Component.member... or Type.staticMember...; VALUE null shows it.
	// A value set inside a struct is written back up the path.
	static void Member(string target, string value)
	{
		var parts = target.Split('.');
		if (parts.Length == 1 && value == null)
		{
			var go = Object(target);
			Print(go.name + " at " + go.transform.position + " rotation " + go.transform.eulerAngles + " active " + go.activeSelf
				+ ": " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
			return;
		}
		object owner = null;
		Type type = null;
		int i = 1;
		// With three or more parts and an object and component of those names, the walk starts at
		// part 2; otherwise part 0 names a type in any loaded assembly, or UnityEngine.NAME, and
		// static members are read, as in `Time.timeScale`.
		if (parts.Length > 2 && Named(parts[0]) is GameObject found)
			owner = found.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[1]);
		if (owner != null) i = 2;
		else type = AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(parts[0])).FirstOrDefault(t => t != null)
			?? typeof(GameObject).Assembly.GetType("UnityEngine." + parts[0])
			?? throw new ArgumentException("no type or component " + string.Join(".", parts.Take(parts.Length > 2 ? 2 : 1)));
		// A one-part target with a value has no member left to set, so `set Bus 5` fails here.
		if (i >= parts.Length) throw new ArgumentException("bad target " + target);
		var path = new System.Collections.Generic.List<(object owner, MemberInfo member)>();
		for (; i < parts.Length; i++)
		{
			var t = owner?.GetType() ?? type;
			var flags = BindingFlags.Public | BindingFlags.NonPublic | (owner == null ? BindingFlags.Static : BindingFlags.Instance);
			var m = (MemberInfo)t.GetField(parts[i], flags) ?? t.GetProperty(parts[i], flags) ?? throw new ArgumentException(t.Name + " has no " + parts[i]);
			path.Add((owner, m));
			if (i < parts.Length - 1) owner = Get(owner, m) ?? throw new ArgumentException(parts[i] + " is null");
		}
		var (last, member) = path[path.Count - 1];
		if (value != null)
		{
			// The text is converted to the final member's type before any write.
			object v = Convert(value, member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType);
			// The last member is always written; the walk then moves up only while the value just
			// written is a value type. `set MainCamera.Camera.rect.x 0.5` sets x on a boxed Rect
			// and then writes that Rect back to camera.rect.
			for (int k = path.Count - 1; k >= 0 && (k == path.Count - 1 || v.GetType().IsValueType); k--)
			{
				if (path[k].member is FieldInfo pf) pf.SetValue(path[k].owner, v); else ((PropertyInfo)path[k].member).SetValue(path[k].owner, v);
				v = path[k].owner;
			}
			Frames(1);
		}
		var now = Get(last, member);
		// Collections other than strings print comma-joined.
		Print(target + " = " + (now is System.Collections.IEnumerable list && !(now is string) ? string.Join(", ", list.Cast<object>()) : now));
	}

	static object Get(object owner, MemberInfo m) { return m is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)m).GetValue(owner); }

	static object Convert(string value, Type type)
	{
		if (type == typeof(Vector3))
		{
			// A Vector3 is written as x,y,z, for example `0,1.5,-10`.
			var p = value.Split(',').Select(F).ToArray();
			return new Vector3(p[0], p[1], p[2]);
		}
		if (type.IsEnum) return Enum.Parse(type, value, true);
		// Other types, such as int, float, bool and string, go through ChangeType with the
		// invariant culture.
		return System.Convert.ChangeType(value, type, C);
	}
}
