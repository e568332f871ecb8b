using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	public static string loadSceneName;
	public GameObject pleaseWaitText;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		pleaseWaitText.SetActive (false);
		StartCoroutine(LoadNewScene());
		Lean.LeanLocalization.Instance.SetLanguage (LanguageSelectionScreen.languageSelected);
	}
	
	// Update is called once per frame
	void Update () {
	}

	//New Scene Load
	IEnumerator LoadNewScene()
	{
		yield return new WaitForSeconds(3f);

		pleaseWaitText.SetActive (true);

		Application.LoadLevel (loadSceneName);
	}
}
