/*
 * Reads name=text lines from a TextAsset into translations for SourceLanguage, either at Start or
 * from the context menu.
 */
using UnityEngine;

namespace Lean
{
	// This component will allow you to load phrases from the specified TextAsset
	[AddComponentMenu("Lean/Localization Loader")]
	public class LeanLocalizationLoader : MonoBehaviour
	{
		[LeanLanguageName]
		public string SourceLanguage;

		public TextAsset Source;

		protected virtual void Start()
		{
			LoadFromSource();
		}

		[ContextMenu("Load From Source")]
		public void LoadFromSource()
		{
			// Nothing is loaded without a source asset and a non-empty language name.
			if (Source != null && string.IsNullOrEmpty(SourceLanguage) == false)
			{
				var localization = LeanLocalization.GetInstance();

				var lines = Source.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

				foreach (var line in lines)
				{
					// Lines without '=' are skipped. The name is taken from before the first '=',
					// and text after '//' is dropped, so "Play = Jugar // button" stores "Jugar"
					// under "Play".
					var index = line.IndexOf('=');

					if (index != -1)
					{
						var name = line.Substring(0, index).Trim();
						var text = line.Substring(index + 1).Trim();
						var split = text.IndexOf("//");

						if (split != -1)
						{
							text = text.Substring(0, split).Trim();
						}

						var translation = localization.AddTranslation(SourceLanguage, name);

						translation.Text = text;
					}
				}
				
				// Current language?
				if (localization.CurrentLanguage == SourceLanguage)
				{
					LeanLocalization.UpdateTranslations();
				}
			}
		}
	}
}
