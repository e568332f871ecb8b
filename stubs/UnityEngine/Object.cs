// Engine stand-in: objects, game objects, components, behaviours and messages, in place of the
// engine's own runtime. Plain: it lets the game's scripts run and keeps what they do observable.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public override string ToString() { return name; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a)) return !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : !Alive(this) && o == null; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return Clone.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Copy(original, position, rotation); }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (o) Engine.ScheduleDestroy(o, t); }
		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			// This marks the top of the object's hierarchy even when it is given a child. Unity
			// applies DontDestroyOnLoad only to root objects and warns when it is given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		internal virtual void DestroyNow() { destroyed = true; }
		internal Object MemberwiseCopy() { return (Object)MemberwiseClone(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, keep, asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params System.Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.Attach(this);
			Engine.Register(this);
			foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(Transform t) { transform = t; t.Attach(this); }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		internal bool live { get { return !destroyed && !asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			var before = Subtree().Select(g => g.activeInHierarchy).ToList();
			activeSelfField = value;
			var all = Subtree();
			for (int i = 0; i < all.Count; i++)
				if (before[i] != all[i].activeInHierarchy) all[i].ActivationChanged(!before[i]);
		}

		internal List<GameObject> Subtree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (var c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		internal void ActivationChanged(bool nowActive)
		{
			if (asset) return;
			foreach (var b in components.OfType<Behaviour>().ToList())
			{
				if (nowActive) b.Wake();
				else if (b.enabled && b.awake) { b.Call("OnDisable"); (b as MonoBehaviour)?.StopAllCoroutines(); }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(System.Type type)
		{
			var c = (Component)System.Activator.CreateInstance(type, true);
			components.Add(c);
			c.gameObject = this;
			if (c is MonoBehaviour mb) Engine.Register(mb);
			if (c is Behaviour b && activeInHierarchy && !asset && !Engine.loading) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(System.Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Subtree includes inactive descendants, so their components are returned too. Unity's
		/// overload without arguments leaves out components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return Subtree().SelectMany(g => g.GetComponents<T>()).ToArray(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
				found |= mb.Call(method, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void BroadcastMessage(string method, SendMessageOptions options)
		{
			// The options argument is ignored and every receiver is treated as optional. In Unity,
			// RequireReceiver makes BroadcastMessage log an error when no receiver is found.
			foreach (var g in Subtree().Where(g => g.activeInHierarchy)) g.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Only whole names are compared, so a name containing '/' is not read as a parent/child
		/// path the way Unity reads it.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// Any string is accepted as a tag, and a tag that is not defined just gives null in this
		/// stub. Unity throws for a tag that is not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		internal override void DestroyNow()
		{
			foreach (var g in Subtree())
			{
				if (g.destroyed) continue;
				if (g.activeInHierarchy) g.ActivationChanged(false);
				foreach (var c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
			transform.SetParent(null, true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }

		internal override void DestroyNow()
		{
			if (this is Behaviour b && b.enabled && gameObject.activeInHierarchy) b.Call("OnDisable");
			(this as MonoBehaviour)?.StopAllCoroutines();
			destroyed = true;
			gameObject.components.Remove(this);
		}

		// A copy's own state after Instantiate; lists and arrays are given their own storage.
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awake;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (awake && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Wake()
		{
			if (!awake) { awake = true; Call("Awake"); }
			if (_enabled && !destroyed) Call("OnEnable");
		}

		internal virtual bool Call(string method, object arg = null) { return false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal readonly Dictionary<IEnumerator, (float at, int frame)> waits = new Dictionary<IEnumerator, (float, int)>();

		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		static MethodInfo Find(System.Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}


		// Calls a message by name, private or public; a script's exception is logged and the loop goes on.
		internal override bool Call(string method, object arg = null)
		{
			var m = Find(GetType(), method);
			if (m == null || destroyed) return m != null;
			try
			{
				var args = m.GetParameters().Length == 0 ? null : new[] { arg };
				var result = m.Invoke(this, args);
				if (result is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + GetType().Name + "." + method + ")");
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			coroutines.Add(routine);
			Engine.Step(this, routine);
			return new Coroutine();
		}
		public void StopAllCoroutines() { coroutines.Clear(); waits.Clear(); }

		public void Invoke(string method, float time) { Engine.Invoke(this, method, time); }
		public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine { }
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Instantiate: deep copy of a GameObject hierarchy; public and [SerializeField] fields are copied and
	// references into the copied hierarchy point at the copies. Other Objects are shallow copies.
	static class Clone
	{
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.MemberwiseCopy();
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(go, map);
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			copy.name += "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy)
				foreach (var g in copy.Subtree().Where(g => g.activeInHierarchy)) g.ActivationChanged(true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var t = (Transform)source.transform.MemberwiseCopy();
			t.children = new List<Transform>();
			t.parentField = null;
			var copy = new GameObject(t) { name = source.name, tag = source.tag, activeSelfField = source.activeSelfField };
			Engine.Register(copy);
			map[source] = copy;
			map[source.transform] = t;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				Component cc;
				if (c is MonoBehaviour script)
				{
					var fresh = (MonoBehaviour)System.Activator.CreateInstance(c.GetType(), true);
					foreach (var f in Fields(c.GetType()).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
						f.SetValue(fresh, f.GetValue(c));
					fresh.enabled = script.enabled;
					Engine.Register(fresh);
					cc = fresh;
				}
				else cc = (Component)c.MemberwiseCopy();
				cc.gameObject = copy;
				if (cc is Behaviour b) b.awake = false;
				cc.Cloned();
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(System.Type type)
		{
			for (var t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
					else if (v is System.Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var na = (System.Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out var m)) na.SetValue(m, i);
						f.SetValue(c, na);
					}
				}
		}
	}
}
