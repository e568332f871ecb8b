/*
 * Holds the phrases and the current language. SetLanguage hands every enabled localized component
 * its phrase's translation in that language.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lean
{
	// This component stores all phrases and the current language
	[AddComponentMenu("Lean/Localization")]
	public class LeanLocalization : MonoBehaviour
	{
		private static LeanLocalization instance;

		// The live localization; one is made on a new GameObject when there is none
		public static LeanLocalization Instance
		{
			get { return GetInstance(); }
		}

		[LeanLanguageName]
		public string CurrentLanguage;

		public List<LeanPhrase> Phrases = new List<LeanPhrase>();

		public static LeanLocalization GetInstance()
		{
			if (instance == null)
			{
				instance = new GameObject("LeanLocalization").AddComponent<LeanLocalization>();
			}

			return instance;
		}

		protected virtual void OnEnable()
		{
			if (instance == null)
			{
				instance = this;
			}
		}

		public void SetLanguage(string newLanguage)
		{
			// A null or empty name leaves the current language as it is.
			if (string.IsNullOrEmpty(newLanguage) == false)
			{
				CurrentLanguage = newLanguage;

				UpdateTranslations();
			}
		}

		// Finds or adds the phrase, then adds the language to it
		// Returns the translation
		public LeanTranslation AddTranslation(string language, string phraseName)
		{
			var phrase = Phrases.Find(p => p.Name == phraseName);

			if (phrase == null)
			{
				phrase      = new LeanPhrase();
				phrase.Name = phraseName;

				Phrases.Add(phrase);
			}

			return phrase.AddTranslation(language);
		}

		// Returns the phrase's translation in the current language, or null if there is none
		public LeanTranslation FindTranslation(string phraseName)
		{
			var phrase = Phrases.Find(p => p.Name == phraseName);

			return phrase != null ? phrase.FindTranslation(CurrentLanguage) : null;
		}

		// Hands every enabled localized component its translation
		public static void UpdateTranslations()
		{
			foreach (var behaviour in LeanLocalizedBehaviour.Instances.ToArray())
			{
				behaviour.UpdateLocalization();
			}
		}
	}
}
