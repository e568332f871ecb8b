/*
 * Sets the attached SpriteRenderer's sprite from a translation's Object. With no translation, it
 * uses FallbackSprite if AllowFallback is on; otherwise the sprite stays unchanged.
 */
using UnityEngine;

namespace Lean
{
	// This component will change the attached SpriteRenderer's sprite to the specified one
	[ExecuteInEditMode]
	[RequireComponent(typeof(SpriteRenderer))]
	[AddComponentMenu("Lean/Localized Sprite Renderer")]
	public class LeanLocalizedSpriteRenderer : LeanLocalizedBehaviour
	{
		public bool AllowFallback;

		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();

			if (translation != null)
			{
				// An Object that is not a Sprite makes the renderer's sprite null.
				spriteRenderer.sprite = translation.Object as Sprite;
			}
			else if (AllowFallback == true)
			{
				spriteRenderer.sprite = FallbackSprite;
			}
		}
	}
}
