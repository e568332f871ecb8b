/*
 * Sets the attached Text from a translation's Text. With no translation, it uses FallbackText if
 * AllowFallback is on, and leaves the text unchanged otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lean
{
	// This component will change the attached Text's text to the specified one
	[ExecuteInEditMode]
	[RequireComponent(typeof(Text))]
	[AddComponentMenu("Lean/Localized Text")]
	public class LeanLocalizedText : LeanLocalizedBehaviour
	{
		public bool AllowFallback;

		public string FallbackText;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var text = GetComponent<Text>();

			if (translation != null)
			{
				text.text = translation.Text;
			}
			else if (AllowFallback == true)
			{
				text.text = FallbackText;
			}
		}
	}
}
