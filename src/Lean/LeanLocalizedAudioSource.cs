/*
 * Sets the attached AudioSource's clip from a translation's Object. With no translation, it uses
 * FallbackAudioClip if AllowFallback is on; otherwise the clip stays unchanged.
 */
using UnityEngine;

namespace Lean
{
	// This component will change the attached AudioSource's AudioClip to the specified one
	[ExecuteInEditMode]
	[RequireComponent(typeof(AudioSource))]
	[AddComponentMenu("Lean/Localized Audio Source")]
	public class LeanLocalizedAudioSource : LeanLocalizedBehaviour
	{
		public bool AllowFallback;

		public AudioClip FallbackAudioClip;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var audioSource = GetComponent<AudioSource>();

			if (translation != null)
			{
				// An Object that is not an AudioClip makes the clip null.
				audioSource.clip = translation.Object as AudioClip;
			}
			else if (AllowFallback == true)
			{
				audioSource.clip = FallbackAudioClip;
			}
		}
	}
}
