/*
 * Two seconds after start, sets English in both the localization and the saved setting, then moves
 * from SplashScene to MainMenu, or from any other scene to SplashScene.
 */
using UnityEngine;

public class Splash : MonoBehaviour {	
		
	void Awake () {	
	}
		
	void Start () {	
		Invoke("LoadScene", 2f);
	}
	
	void LoadScene(){
		Debug.Log("start Load scene");
		if (Application.loadedLevelName == "SplashScene")
		{
			Lean.LeanLocalization.Instance.SetLanguage("English");
			Debug.Log("mainmenu launch");
			MountainRideMemoryHandler.SetLanguageSelected("English");
			Application.LoadLevel ("MainMenu");
		}
		else
		{	
			Lean.LeanLocalization.Instance.SetLanguage("English");
			MountainRideMemoryHandler.SetLanguageSelected("English");
			Debug.Log("Splash launch");
			Application.LoadLevel ("SplashScene");
		}
	}
}
