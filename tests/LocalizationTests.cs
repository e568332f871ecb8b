// Localization: the Lean scripts on stand-in objects.
using Lean;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share one engine: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LocalizationTests
{
	/// <summary>
	/// Builds a named object with a Text and a localized-text component asking for the given
	/// phrase, returning the localized component for further setup.
	/// </summary>
	static LeanLocalizedText LocalizedText(string name, string phrase)
	{
		var go = new GameObject(name);
		go.AddComponent<Text>();
		var localized = go.AddComponent<LeanLocalizedText>();
		localized.PhraseName = phrase;
		return localized;
	}

	[Fact]
	public void LoaderReadsPhraseFileAndSetLanguageShowsIt()
	{
		Engine.Reset();
		var loader = new GameObject("Localization").AddComponent<LeanLocalizationLoader>();
		loader.SourceLanguage = "French";
		// The loader reads "phrase = translation" lines for SourceLanguage; the trailing "//" part
		// stays out of the translation and the line without "=" adds no phrase, leaving exactly
		// one.
		loader.Source = new TextAsset("Play = Jouer // button\nno phrase on this line\n");
		var play = LocalizedText("PlayText", "Play");
		// The frame runs before SetLanguage, so the loaded phrase and the localized text are in
		// place when the language changes.
		Engine.Tick(Commands.Frame);

		LeanLocalization.Instance.SetLanguage("French");

		Assert.Equal("Jouer", play.GetComponent<Text>().text);
		Assert.Single(LeanLocalization.Instance.Phrases);
	}

	[Fact]
	public void SetLanguageChangesImageSpriteRendererAndAudioSource()
	{
		Engine.Reset();
		var localization = LeanLocalization.Instance;
		var flags = new[] { new Sprite { name = "flag_en" }, new Sprite { name = "flag_de" } };
		var voices = new[] { new AudioClip { name = "voice_en" }, new AudioClip { name = "voice_de" } };
		var languages = new[] { "English", "German" };
		for (var i = 0; i < 2; i++)
		{
			// AddTranslation returns the entry for that language and phrase; its Object holds the
			// sprite or clip to hand out.
			localization.AddTranslation(languages[i], "Flag").Object = flags[i];
			localization.AddTranslation(languages[i], "Voice").Object = voices[i];
		}
		var image = new GameObject("Image");
		image.AddComponent<Image>();
		image.AddComponent<LeanLocalizedImage>().PhraseName = "Flag";
		var sprite = new GameObject("Sprite");
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<LeanLocalizedSpriteRenderer>().PhraseName = "Flag";
		var audio = new GameObject("Audio");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<LeanLocalizedAudioSource>().PhraseName = "Voice";
		Engine.Tick(Commands.Frame);

		for (var i = 0; i < 2; i++)
		{
			localization.SetLanguage(languages[i]);

			// Assert.Same checks reference identity: each component gets the very instance stored
			// for the language.
			Assert.Same(flags[i], image.GetComponent<Image>().sprite);
			Assert.Same(flags[i], sprite.GetComponent<SpriteRenderer>().sprite);
			Assert.Same(voices[i], audio.GetComponent<AudioSource>().clip);
		}
	}

	[Fact]
	public void MissingPhraseUsesFallbackOnlyWhenAllowedAndNullLanguageChangesNothing()
	{
		Engine.Reset();
		// Only Play has an Italian entry; the two Missing texts ask for a phrase that has none.
		LeanLocalization.Instance.AddTranslation("Italian", "Play").Text = "Gioca";
		var allowed = LocalizedText("Allowed", "Missing");
		allowed.AllowFallback = true;
		allowed.FallbackText = "Fallback";
		var strict = LocalizedText("Strict", "Missing");
		strict.GetComponent<Text>().text = "Old";
		var play = LocalizedText("Play", "Play");
		Engine.Tick(Commands.Frame);

		LeanLocalization.Instance.SetLanguage("Italian");
		// Neither a null nor an empty language changes anything: Italian stays current and no text
		// is rewritten.
		LeanLocalization.Instance.SetLanguage(null);
		LeanLocalization.Instance.SetLanguage("");

		Assert.Equal("Italian", LeanLocalization.Instance.CurrentLanguage);
		Assert.Equal("Gioca", play.GetComponent<Text>().text);
		// The missing phrase writes FallbackText only where AllowFallback is set; the strict text
		// keeps what it held.
		Assert.Equal("Fallback", allowed.GetComponent<Text>().text);
		Assert.Equal("Old", strict.GetComponent<Text>().text);
	}
}
