/*
 * Sets the attached Image's sprite from a translation's Object. With no translation, it uses
 * FallbackSprite if AllowFallback is on; otherwise the sprite stays unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lean
{
	// This component will change the attached Image's sprite to the specified one
	[ExecuteInEditMode]
	[RequireComponent(typeof(Image))]
	[AddComponentMenu("Lean/Localized Image")]
	public class LeanLocalizedImage : LeanLocalizedBehaviour
	{
		public bool AllowFallback;

		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var image = GetComponent<Image>();

			if (translation != null)
			{
				// An Object that is not a Sprite makes the sprite null.
				image.sprite = translation.Object as Sprite;
			}
			else if (AllowFallback == true)
			{
				image.sprite = FallbackSprite;
			}
		}
	}
}
