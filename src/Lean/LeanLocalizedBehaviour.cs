/*
 * Base of the localized components: while enabled it takes part in UpdateTranslations, and it gets
 * its phrase's current translation (or null) when enabled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lean
{
	// Derive from this to make a component that changes with the current language
	public abstract class LeanLocalizedBehaviour : MonoBehaviour
	{
		// The enabled localized components
		public static List<LeanLocalizedBehaviour> Instances = new List<LeanLocalizedBehaviour>();

		[LeanPhraseName]
		public string PhraseName;

		// Called with the phrase's translation in the current language, or null if there is none
		public abstract void UpdateTranslation(LeanTranslation translation);

		public void UpdateLocalization()
		{
			UpdateTranslation(LeanLocalization.GetInstance().FindTranslation(PhraseName));
		}

		protected virtual void OnEnable()
		{
			Instances.Add(this);

			UpdateLocalization();
		}

		protected virtual void OnDisable()
		{
			Instances.Remove(this);
		}
	}
}
