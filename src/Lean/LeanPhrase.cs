/*
 * Holds one named phrase and its translations, matched by exact language string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lean
{
	// A single phrase and all its translations
	[System.Serializable]
	public class LeanPhrase
	{
		public string Name;

		public List<LeanTranslation> Translations = new List<LeanTranslation>();

		public LeanTranslation FindTranslation(string language)
		{
			// Returns the first translation whose language matches, or null if none does.
			return Translations.Find(t => t.Language == language);
		}

		// Adds a translation with the specified language to this phrase
		// Returns the translation
		public LeanTranslation AddTranslation(string language)
		{
			// Adding a language that already exists returns the existing entry, so this method
			// never adds a language twice.
			var translation = FindTranslation(language);
			
			if (translation == null)
			{
				translation          = new LeanTranslation();
				translation.Language = language;
				
				Translations.Add(translation);
			}
			
			return translation;
		}
	}
}
