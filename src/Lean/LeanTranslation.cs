/*
 * Holds one language's text and an object such as a sprite or clip.
 */
using UnityEngine;

namespace Lean
{
	// A single translation of a phrase
	[System.Serializable]
	public class LeanTranslation
	{
		public string Language;

		public string Text;

		public Object Object;
	}
}
