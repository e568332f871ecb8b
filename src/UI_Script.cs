/*
 * While increaseHealthShow is true, Update shows the health offer panel, pauses time and silences
 * audio. Escape or IncreaseHealthClose undo this. IncreaseHealth starts a rewarded video, and
 * RewardUserAndUpdateCooldownTime then revives the bus through TerrainDetector flags and reloads
 * scene 5, or adds 100 coins outside a bus game scene.
 */
using UnityEngine;

public class UI_Script : MonoBehaviour {
	public GameObject healthIncreasePrefab;

	public static bool increaseHealthShow;

	private GameObject Bus;
	public UnityEngine.UI.Text respawnText;

	public static bool isAudioMuted;
	
	void Start () {
		Lean.LeanLocalization.Instance.SetLanguage(LanguageSelectionScreen.languageSelected);
		respawnText.text = string.Empty;
		healthIncreasePrefab.SetActive(false);
		increaseHealthShow = false;
		// With right-hand steering, the second child is shown and the first is hidden; otherwise
		// both keep their scene state.
		if(SliderScript.rightSteer)
		{
			transform.GetChild(1).gameObject.SetActive(true);
			transform.GetChild(0).gameObject.SetActive(false);
		} 

		isAudioMuted = false;
		Bus = GameObject.FindGameObjectWithTag("Bus");
	}
	
	void Update () {
		if(increaseHealthShow && !PauseMenuUI.pause && !LevelComplete.levelCompleted && !GameOver.gameOver)
		{
			healthIncreasePrefab.SetActive(true);
			// isAudioMuted is set only when sound was on, so closing restores volume 1 without
			// overriding the player's own mute.
			if(!AudioController.audioMute) 
			{
				isAudioMuted = true;
				AudioListener.volume = 0;
			}
			
			Time.timeScale = 0;
		} 
		
		if (Input.GetKeyUp(KeyCode.Escape) && increaseHealthShow) 
		{  
			increaseHealthShow = false;			
			healthIncreasePrefab.SetActive(false);
			Time.timeScale = 1;
			if(isAudioMuted)
			{
				AudioController.audioMute = false;
			}
			isAudioMuted = false;
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 1f;
			}
		}
	}

	public void RewardUserAndUpdateCooldownTime(){		
		Debug.Log("mountainRide_totalCoinsOfPlayer .... " + PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		// A checkpoint reward takes priority and revives at half life. Inside a bus game scene the
		// revive is full, and time and sound are restored before the reload. Anywhere else the
		// reward is 100 coins.
		if (GameOver.isCPReward) {			
			Debug.Log ("isCPReward Reawrded Video Complete....");
			TerrainDetector.rejuvinateBus = true;
			TerrainDetector.isHalfLife = true;
			Application.LoadLevel (5);			
		} else if (Application.loadedLevelName.Contains ("BusGameScene")) {
			Debug.Log ("Health Reawrded Video Complete....");
			TerrainDetector.rejuvinateBus = true;
			TerrainDetector.isHalfLife = false;
			Time.timeScale = 1;			
			if (!AudioController.audioMute) {
				AudioListener.volume = 1f;	
			}
			Application.LoadLevel (5);			
		} else {
			PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", (PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer") + 100));
		}
	}

	private void VideoAdsLoadSuccess(){
		Debug.Log ("reward video loaded successfully");
	}

	private void VideoAdsCallBack(){
		RewardUserAndUpdateCooldownTime ();
		Debug.Log ("reward video end call back called");
	}
	
	public void IncreaseHealth()
	{
		Debug.Log("Increase health ");
		CPReset.damageCheck = false;
		increaseHealthShow = false;
		healthIncreasePrefab.SetActive(false);
		respawnText.text = "请等待...";
		// The listener is registered by this object's name before the video is loaded and shown.
		com.brirevio.ad.BrireVioAds.getInstance().setListener(transform.name);
		com.brirevio.ad.BrireVioAds.getInstance().loadVideoAds (2);
		com.brirevio.ad.BrireVioAds.getInstance().videoAds();
		Debug.Log("Reward video shown");
	}
	
	public void IncreaseHealthClose()
	{
		Debug.Log("Increase health close ");
		CPReset.damageCheck = false;
		increaseHealthShow = false;
		healthIncreasePrefab.SetActive(false);
		
		Time.timeScale = 1;
		if(isAudioMuted)
		{
			AudioController.audioMute = false;
		}
		isAudioMuted = false;
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 1f;
		}
	}
}
