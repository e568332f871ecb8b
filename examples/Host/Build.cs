// Helpers the scene builders share: objects, buttons, cameras, blank placeholder art and the
// localization with its phrase files.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	public static readonly string[] Languages = { "English", "French", "Italian", "German", "Spanish", "Portuguese" };

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(this GameObject go, System.Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	// A box collider of w x h x d on the object; solid unless trigger.
	public static GameObject Box(this GameObject go, float w = 1, float h = 1, float d = 1, bool trigger = false)
	{
		go.Add<BoxCollider>(c => { c.size = new Vector3(w, h, d); c.isTrigger = trigger; });
		return go;
	}

	// A touch button: a sprite with a collider, for a camera's ray to find by name.
	public static GameObject Button(string name, Transform parent, float x, float y, float w = 1, float h = 1, string tag = null)
	{
		var go = Obj(name, parent, x, y, 0, tag).Box(w, h);
		go.Add<SpriteRenderer>(r => r.sprite = Sprite(name));
		return go;
	}

	// A camera at a point, looking along +z.
	public static Camera Camera(string name, float x, float y, float z, string tag = null)
	{
		return Obj(name, null, x, y, z, tag).Add<Camera>();
	}

	public static Text Text(string name, Transform parent, string phrase = null, float x = 0, float y = 0)
	{
		var go = Obj(name, parent, x, y);
		var text = go.Add<Text>();
		if (phrase != null) go.Add<Lean.LeanLocalizedText>(l => l.PhraseName = phrase);
		return text;
	}

	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static Sprite[] Sprites(string name, int count)
	{
		var list = new Sprite[count];
		for (int i = 0; i < count; i++) list[i] = Sprite(name + i);
		return list;
	}
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Texture Texture(string name) { return new Texture { name = name }; }

	// The scene's localization: one loader a language, each reading its phrase file.
	public static Lean.LeanLocalization Localization()
	{
		var go = Obj("LeanLocalization");
		var localization = go.Add<Lean.LeanLocalization>();
		foreach (var language in Languages)
		{
			var path = Path.Combine(System.AppContext.BaseDirectory, "Localization", language + ".txt");
			var source = new TextAsset(File.ReadAllText(path)) { name = language };
			Obj(language + "Loader", go.transform).Add<Lean.LeanLocalizationLoader>(l => { l.SourceLanguage = language; l.Source = source; });
		}
		return localization;
	}
}
