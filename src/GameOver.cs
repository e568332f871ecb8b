using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    public Transform GameOverUI;
    public GameObject UI;

    public GameObject RewardUI;
    bool runOnce;

    public static bool gameOver = false;
    public static bool isCPReward;

    public Text respawnText;

    void Awake()
    {
        isCPReward = false;
    }

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        gameOver = false;
        respawnText.text = string.Empty;
        runOnce = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameOver && !runOnce)
        {
            if (CPReset.maxAds <= 1 && LevelSelection.levelIndex + 1 > 2 && CheckPoints.isCheckpointReached)
            {
                Debug.Log("reward ui display");
                CPReset.maxAds++;
                RewardUI.SetActive(true);
                isCPReward = true;
                CPReset.damageCheck = true;
            }
            else
            {
				PlayerPrefs.DeleteKey ("LevelIndexerCheckPoint");
				CPReset.damageCheck = false;
				CheckPoints.isCheckpointReached = false;
				CPReset.oneHealth = false;
				GameOverUI.transform.localScale = new Vector3(1,1,1);
                Debug.Log("Rewarded Not Available");
                #if UNITY_ANDROID || UNITY_IPHONE
				com.brirevio.ad.BrireVioAds.getInstance().loadInterstitialAds();
				StartCoroutine(ShowAds());
				#endif 

            }
            UI.transform.localScale = Vector3.zero;
            Time.timeScale = 0;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 0f;
            }
            runOnce = true;
        }
	}

	IEnumerator ShowAds()
	{
		yield return new WaitForSeconds (0f);
		com.brirevio.ad.BrireVioAds.getInstance().interstitialAds();	//INTERSTITIAL ADS
		Debug.Log("Level failed Ads");
	}

	void VideoAdsLoadSuccess()
	{
		Debug.Log("reward video loaded successfully");
	}

	void VideoAdsCallBack()
	{
		RewardUserAndUpdateCooldownTime();
		Debug.Log("reward video end call back called");
	}

    public void RewardUserAndUpdateCooldownTime()
    {
		Debug.Log("mountainRide_ totalCoinsOfPlayer RewardUI .... " + PlayerPrefs.GetInt ("mountainRide_totalCoinsOfPlayer"));
		if (isCPReward) 
		{
			Debug.Log("isCPReward Reawrded Video Complete....");
			TerrainDetector.rejuvinateBus = true;
			TerrainDetector.isHalfLife = true;
            
			Application.LoadLevel (5);
		}
		else if (Application.loadedLevelName.Contains("BusGameScene"))
		{
			Debug.Log("Health Reawrded Video Complete....");
			TerrainDetector.rejuvinateBus = true;
			TerrainDetector.isHalfLife = false;
            Time.timeScale = 1;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 1f;
            }
			Application.LoadLevel(5);	//BUSLOADING SCENE
		}
		else 
		{
			PlayerPrefs.SetInt ("mountainRide_totalCoinsOfPlayer", PlayerPrefs.GetInt ("mountainRide_totalCoinsOfPlayer") + 100);
		}
            
    }
    public void ShoeCPRewardVideo()
    {
        if (isCPReward)
        {
            RewardUI.SetActive(false);
			respawnText.text = "请等待...";

			#if UNITY_ANDROID || UNITY_IPHONE
			com.brirevio.ad.BrireVioAds.getInstance().setListener(transform.name);
			com.brirevio.ad.BrireVioAds.getInstance().loadVideoAds(1);
			com.brirevio.ad.BrireVioAds.getInstance().videoAds();	//VIDEO ADS
			#endif 
			Debug.Log ("Reward video shown");
		}
    }

    public void ShoeCPRewardVideoClose()
    {
        Debug.Log("cpr reward close ");
		PlayerPrefs.DeleteKey ("LevelIndexerCheckPoint");
		CPReset.damageCheck = false;
		CheckPoints.isCheckpointReached = false;
		CPReset.oneHealth = false;
        RewardUI.SetActive(false);
		GameOverUI.transform.localScale = new Vector3(1,1,1);
    }
    
}
