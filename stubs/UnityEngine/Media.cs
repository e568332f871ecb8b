// Engine stand-in: what would be seen or heard (cameras, renderers, lines, lights, particles,
// audio, animators, assets) kept as plain values; sounds are logged. No renderer and no audio device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Orthographic mapping between screen points and the camera's plane.
	public class Camera : Behaviour
	{
		/// <summary>
		/// Nothing here reads this angle. The mapping below is orthographic and uses only
		/// orthographicSize, while a Unity camera is perspective by default and projects through
		/// its field of view.
		/// </summary>
		public float fieldOfView = 60;
		public float aspect = (float)Screen.width / Screen.height;
		public float orthographicSize = 5;

		Vector3 PlanePoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			return transform.position + transform.right * ((p.x - Screen.width / 2f) * unit) + transform.up * ((p.y - Screen.height / 2f) * unit);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(PlanePoint(p), transform.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return PlanePoint(p) + transform.forward * p.z; }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var d = w - transform.position;
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3(Vector3.Dot(d, transform.right) / unit + Screen.width / 2f, Vector3.Dot(d, transform.up) / unit + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool own;
		// The object's own copy of its material, made on first use.
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : (Material)Object.Instantiate(sharedMaterial); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
		internal override void Cloned() { own = false; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		/// <summary>
		/// Both setters have empty bodies, so colours and widths are dropped. Unity's LineRenderer
		/// keeps them and draws with them.
		/// </summary>
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count)
		{
			while (positions.Count > count) positions.RemoveAt(positions.Count - 1);
			while (positions.Count < count) positions.Add(Vector3.zero);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		internal override void Cloned() { positions = new List<Vector3>(positions); }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public struct Particle
	{
		public Vector3 position;
		public Color color;
		public float size;
	}

	public class ParticleEmitter : Component
	{
		Particle[] list = new Particle[0];
		public Particle[] particles { get { return (Particle[])list.Clone(); } set { list = (Particle[])value.Clone(); } }
		public int particleCount { get { return list.Length; } }
		public void Emit(int count)
		{
			var grown = new Particle[list.Length + count];
			list.CopyTo(grown, 0);
			list = grown;
		}
		public void ClearParticles() { list = new Particle[0]; }
		internal override void Cloned() { list = new Particle[0]; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log("[audio] " + name + ": " + (clip == null ? "none" : clip.name)); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("[audio] " + name + ": " + (clip == null ? "none" : clip.name)); }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimationClip this[string name]
		{
			get { return clips.TryGetValue(name, out var c) ? c : null; }
			set { clips[name] = value; }
		}
		// Its overrides, as "original = replacement".
		public override string ToString() { return string.Join(", ", clips.Select(c => c.Key + " = " + c.Value)); }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> triggers = new List<string>();
		// The host's events: after trigger T, message M in s unscaled seconds.
		public readonly List<(string trigger, string message, float seconds)> events = new List<(string, string, float)>();
		public void SetTrigger(string name) { triggers.Add(name); Engine.AnimatorTrigger(this, name); }
	}

	public class PropertyAttribute : System.Attribute { }
	public class SerializeField : System.Attribute { }
	public class ExecuteInEditMode : System.Attribute { }
	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menu) { } }
	public class ContextMenu : System.Attribute { public ContextMenu(string item) { } }
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
