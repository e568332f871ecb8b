/*
 * Asks for and shows an interstitial ad when a scene starts, based on PlayerPrefs keys. On
 * LevelSelection the stored LevelEnter count goes up on each of the first three visits, and the
 * visit after that shows the ad and sets the count back to 0. On BusSelection and on every other
 * scene, the first visit only saves a launched key, and later visits show the ad.
 */
using UnityEngine;
using System.Collections;
using com.brirevio.ad;

public class GameStartAds : MonoBehaviour {

	private int LevelEnter;

	// Use this for initialization
	void Awake () {

		if(Application.loadedLevelName == "LevelSelection")
		{

			if(PlayerPrefs.GetInt("LevelEnter") < 3)
			{
				
				LevelEnter = PlayerPrefs.GetInt("LevelEnter");
				LevelEnter++;
				PlayerPrefs.SetInt("LevelEnter",LevelEnter);

			}
			else
			{
				LevelEnter = 0;
				PlayerPrefs.SetInt("LevelEnter",LevelEnter);
				
					BrireVioAds.getInstance().loadInterstitialAds();
					StartCoroutine(ShowAds());
					Debug.Log("3rd time level selection Ads");

				
			}

		}
		else if(Application.loadedLevelName == "BusSelection")
		{
			if(PlayerPrefs.GetString("BusSelection") == "launched")
			{
				
					BrireVioAds.getInstance().loadInterstitialAds();
					StartCoroutine(ShowAds());
					Debug.Log("BusSelection launched ADS");

			}
			else
			{
				
				PlayerPrefs.SetString("BusSelection", "launched");
				Debug.Log("BusSelection launched first time");
				
			}
		}
		else
		{
				
			if(PlayerPrefs.GetString("gameLaunch") == "launched")
			{
					BrireVioAds.getInstance().loadInterstitialAds();
					StartCoroutine(ShowAds());
					Debug.Log("Game launched ADSS");
				
			}
			else
			{
				
				PlayerPrefs.SetString("gameLaunch", "launched");
				Debug.Log("Game launched first time");
				
			}

		}
	
	}

	IEnumerator ShowAds()
	{
		// Gives the load request 0.3 seconds before the interstitial is shown.
		yield return new WaitForSeconds(0.3f);
		
		com.brirevio.ad.BrireVioAds.getInstance().interstitialAds();
		
	}

}
