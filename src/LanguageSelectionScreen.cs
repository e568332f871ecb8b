/*
 * Sets the UI language through Lean.LeanLocalization and mirrors it in the static
 * languageSelected, which LoadingImageAnimation and LoadingScreen read, and in
 * MountainRideMemoryHandler for storage. Each language button repeats the same three steps with
 * its own name. The remember-me toggle stores "YES" or "NO" and, when on, saves the current
 * language again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelectionScreen : MonoBehaviour {
	public static string languageSelected;
	public Toggle rememberMeToggle;

	// Use this for initialization
	void Start () {
		// Every visit to this screen starts in English, whatever was saved before.
		Lean.LeanLocalization.Instance.SetLanguage ("English");
		languageSelected = "English";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RememberMeToggle()
	{
		// The else-if branch is the toggle's off state; storing NO leaves the saved language
		// unchanged.
		if(rememberMeToggle.isOn)
		{
			MountainRideMemoryHandler.SetRememberMe ("YES");
			MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
		}
		else if(!rememberMeToggle.isOn)
		{
			MountainRideMemoryHandler.SetRememberMe ("NO");
		}
	}

	public void EnglishClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("English");
		languageSelected  = "English";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}

	public void FrenchClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("French");
		languageSelected = "French";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}

	public void ItalianClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("Italian");
		languageSelected = "Italian";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}

	public void GermanClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("German");
		languageSelected = "German";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}

	public void SpanishClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("Spanish");
		languageSelected = "Spanish";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}

	public void PortugeseClicked()
	{
		Lean.LeanLocalization.Instance.SetLanguage ("Portuguese");
		languageSelected = "Portuguese";
		MountainRideMemoryHandler.SetLanguageSelected (languageSelected);
	}
	public void NextScene()
	{
		Application.LoadLevel ("SplashScene");
	}
}
