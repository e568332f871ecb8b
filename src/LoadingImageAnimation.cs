/*
 * Swaps the clip named LoadingAnimation for an English clip or a shared non-English clip, based on
 * LanguageSelectionScreen.languageSelected, by wrapping the Animator's base controller in a new
 * override controller.
 */
using UnityEngine;

public class LoadingImageAnimation : MonoBehaviour {
	public AnimationClip englishLoadingImageAnim;
	public AnimationClip otherLoadingImageAnim;

	// Use this for initialization
	void Start () {
	
		Animator animator = GetComponent<Animator>();
		AnimatorOverrideController overriderController = new AnimatorOverrideController();
		overriderController.runtimeAnimatorController = GetEffectiveController(animator);



		if(LanguageSelectionScreen.languageSelected == "English")
		{
			overriderController["LoadingAnimation"] = englishLoadingImageAnim;

		}
		else
		{
			overriderController["LoadingAnimation"] = otherLoadingImageAnim;
		}
		animator.runtimeAnimatorController = overriderController;
    }

	public RuntimeAnimatorController GetEffectiveController(Animator animator)
	{
		// Follows nested override controllers down to the first non-override controller, so the
		// new override never wraps another override.
		RuntimeAnimatorController c = animator.runtimeAnimatorController;
		AnimatorOverrideController overrideController = c as AnimatorOverrideController;
		while (overrideController != null)
		{
			c = overrideController.runtimeAnimatorController;
			overrideController = c as AnimatorOverrideController;
		}
		return c;
	}
}
