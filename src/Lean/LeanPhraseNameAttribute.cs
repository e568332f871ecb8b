using UnityEngine;

namespace Lean
{
	// Use this attribute placed above a string to make it a phrase name
	public class LeanPhraseNameAttribute : UnityEngine.PropertyAttribute
	{
	}
}
