using UnityEngine;

namespace Lean
{
	// Use this attribute placed above a string to make it a language name
	public class LeanLanguageNameAttribute : UnityEngine.PropertyAttribute
	{
	}
}
