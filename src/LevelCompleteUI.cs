/*
 * Drives the level-complete panel. It starts hidden at zero scale, reads touches each frame and
 * raycasts them against the panel's buttons. Once LevelComplete.levelCompleted is set, it counts
 * up the trip value, damage cost and trip income texts in turn. Each counter starts only after the
 * previous one reaches its target, and the last sets CoinsScript.totalCoinsOfPlayer_Flag, which
 * the interstitial ad check waits on. Home, Retry and Next Level put a target scene name in
 * LoadingScreen.loadSceneName and then load the loading scene.
 */
using UnityEngine;

using UnityEngine.UI;

public class LevelCompleteUI : MonoBehaviour 
{
	
	public Camera camera;						//	the camera
	
	public GameObject Coins;

	private CoinsScript coin_Script;			//	CoinsScript reference Script

	private Transform levelCompleteScreen;		//	level complete screen
	private Transform homeBtn;					//	home button
	private Transform reward100;				//	reward100 button
	private Transform retryBtn;					//	retry button
	private Transform nextLevelBtn;				//	next level button
	private Touch[] myTouch;					//	current touches
	private int TouchCount;						//	the touch count
	
	
	public Sprite[] homeBtn_Sprite;				//	home button sprite
	public Sprite[] reward;						//	reward button sprite
	public Sprite[] retryBtn_Sprite;			//	retry button sprite
	public Sprite[] nextLevelBtn_Sprite;		//	next level button sprite

	public Text TripValue_Text;					//	trip value text
	public Text DamageCost_Text;				//	damage cost text
	public Text TripIncome_Text;				//	trip income text		
	public Text timeTaken_Text;					//	time taken text
	
	private int TripValue_Intermediate;			//	trip value intermediate
	private int DamageCost_Intermediate;		//	damage cost intermediate
	private int TripIncome_Intermediate;		//	trip income intemediate
	
	private bool TripValue_Flag;				//	trip value flag
	private bool DamageCost_Flag;				//	damage cost flag
	private bool TripIncome_Flag;				//	trip income flag
	private bool adAlreadyCalled;				//	ad already called flag
	
	private bool tripValueOnce;
	private bool damageCostOnce;
	private bool tripIncomeOnce;

	private string mins;						//	mins string text
	private string secs;						//	secs string text
	
	public Text CoinText;						//	coin text
	
	
	void Start()
	{
		// The hierarchy order is fixed: the panel is child 0, and its first child holds the home,
		// retry, next level and reward buttons at indices 0 to 3. Reordering it breaks these
		// lookups.
		levelCompleteScreen = transform.GetChild(0);
		homeBtn = levelCompleteScreen.GetChild(0).GetChild(0);
		retryBtn = levelCompleteScreen.GetChild(0).GetChild(1);
		nextLevelBtn = levelCompleteScreen.GetChild(0).GetChild(2);
		reward100 = levelCompleteScreen.GetChild(0).GetChild(3);
		coin_Script = Coins.gameObject.GetComponent<CoinsScript>();
		
		
		// Zero scale hides the panel without deactivating it, so Update keeps running on this
		// object.
		transform.localScale = Vector3.zero;
		
		adAlreadyCalled = false;
		tripValueOnce = false;
		damageCostOnce = false;
		tripIncomeOnce = false;
		
		// From level index 9 on, the next level button is hidden, so this button cannot raise
		// levelIndex past that point.
		if(LevelSelection.levelIndex >= 9)
		{
			nextLevelBtn.gameObject.SetActive(false);
		}
	}
	
	void Update ()
	{
		// Read from PlayerPrefs every frame, so any change to the stored total appears without a
		// separate refresh.
		CoinText.text = ""+PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");
		touchDetection();
		
		if(LevelComplete.levelCompleted)
		{	
			// Only the first flag is set here; the later flags are set inside LevelCompleteTexts
			// as each counter finishes.
			TripValue_Flag = true;	
			
			LevelCompleteTexts();
		}
	}

	private void touchDetection()
	{
		if(Input.touchCount > 0)
		{
			TouchCount = Input.touchCount;
			myTouch = Input.touches;
			
			// Every active touch is tested, so two fingers on two buttons act on both.
			for(int touch_i = 0; touch_i < TouchCount; touch_i ++)
			{					
				UIDetection(myTouch[touch_i]);
			}
		}
	}
	
	void UIDetection(Touch myTouch)
	{
		RaycastHit hit;
		
		// Buttons are found by a 3D physics raycast and matched by GameObject name, so each button
		// needs a collider and exactly this name.
		if( Physics.Raycast( camera.ScreenPointToRay(myTouch.position), out hit ) ) 
		{
		    if(hit.collider.gameObject.name.Equals("Home"))
			{
				// These static resets run on every touch phase that hits the button, not only on
				// release.
				CPReset.maxAds = 0;
				CPReset.damageCheck = false;
				TerrainDetector.isHalfLife = false;
				HomeButton_Function(myTouch);
			}
			else if(hit.collider.gameObject.name.Equals("PlayAgain"))
			{
				CPReset.damageCheck = false;
				TerrainDetector.isHalfLife = false;
				RetryButton_Function(myTouch);
			}
			else if(hit.collider.gameObject.name.Equals("NextLevel"))
			{
				CPReset.maxAds = 0;
				CPReset.damageCheck = false;
				TerrainDetector.isHalfLife = false;
				NextLevelButton_Function(myTouch);
			}
			else if(hit.collider.gameObject.name.Equals("reward100"))
			{
				Reward100_Function(myTouch);
			}
		}
	}

	
	/// <summary>
	/// Not called from this class; it shows the video once loading reports success.
	/// </summary>
	void VideoAdsLoadSuccess()
	{
		Debug.Log("reward video loaded successfully");
		Debug.Log("reward 100 before Total Coins are "+PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		
		com.brirevio.ad.BrireVioAds.getInstance().videoAds(); 
	}
	
	/// <summary>
	/// Not called from this class; each run adds 100 to the stored coin total and updates the text
	/// at once.
	/// </summary>
	void VideoAdsCallBack()
	{
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer",PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer")+100);
		Debug.Log("reward 100 video end call Total Coins are "+PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		CoinText.text = ""+PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");
		
	}
	
	void Reward100_Function(Touch myTouch)
	{
		// The listener is registered on every touch that hits the button, before the phase is
		// checked.
		com.brirevio.ad.BrireVioAds.getInstance().setListener(transform.name);
		
		if(myTouch.phase == TouchPhase.Began)
		{
			reward100.gameObject.GetComponent<SpriteRenderer>().sprite = reward[1];
			// The video is requested when the touch begins, not on release.
			com.brirevio.ad.BrireVioAds.getInstance().loadVideoAds(3); 
		}
		else if(myTouch.phase == TouchPhase.Ended)
		{
			reward100.gameObject.GetComponent<SpriteRenderer>().sprite = reward[0];
		}

	}
	
	void HomeButton_Function(Touch myTouch)
	{
		if(myTouch.phase == TouchPhase.Began)
		{
			// Began shows the pressed sprite at index 1 and Ended restores index 0, so each sprite
			// array needs at least two entries. If the finger ends off the button, the pressed
			// sprite stays.
			homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[1];
		}
		else if(myTouch.phase == TouchPhase.Ended)
		{
			Time.timeScale = 1f;
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0f;
			}
			
			homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[0];
			
			LoadingScreen.loadSceneName = "LevelSelection";
			Application.LoadLevel("LoadingScene");
			Resources.UnloadUnusedAssets();
		}
	}
	
	
	void RetryButton_Function(Touch myTouch)
	{
		if(myTouch.phase == TouchPhase.Began)
		{
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[1];
		}
		else if(myTouch.phase == TouchPhase.Ended)
		{
			Time.timeScale = 1f;
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0f;
			}
			
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[0];
			
			// Time.timeScale is set to 1 first because Invoke waits in scaled time and would not
			// fire while the game is paused.
			Invoke("RetryGame" ,.5f);
		}
	}
	void RetryGame()
	{
		Time.timeScale = 1f;
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 0f;
		}
		// Reloads the current scene through the loading scene.
		LoadingScreen.loadSceneName = Application.loadedLevelName;
		Application.LoadLevel("LoadingScene");
		Resources.UnloadUnusedAssets();
		
	}
	void NextLevelButton_Function(Touch myTouch)
	{
		
		// There is no phase check, so the first touch frame that hits the button moves to the next
		// level. Clearing levelCompleted stops the counters from running meanwhile.
		LevelComplete.levelCompleted = false;
		Time.timeScale = 1f;
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 0f;
		}
		LevelSelection.levelIndex++;		
		
		LoadingScreen.loadSceneName = "BusGameScene";
		Application.LoadLevel("LoadingScene");
		Resources.UnloadUnusedAssets();
	}
	//	This function helps in changing the coins gained texts
	void LevelCompleteTexts()
	{
		if(LevelComplete.levelCompleted)
		{
			if(TripValue_Flag)
			{
				if(!tripValueOnce)
				{
					
					// The value starts 10 below the target and climbs by 1 each frame. For an
					// income of 250 it shows 240, reaches 250 after 10 frames, and sets
					// DamageCost_Flag on the next frame.
					TripValue_Intermediate = coin_Script.totalIncomeOfLevel[LevelSelection.levelIndex]-10;
					tripValueOnce = true;
				}
				if(TripValue_Intermediate < (coin_Script.totalIncomeOfLevel[LevelSelection.levelIndex] ) && tripValueOnce)
				{
					TripValue_Intermediate += 1;
				}
				
				else
				{
					DamageCost_Flag = true;	
				}
			}
		}
		if(LevelComplete.levelCompleted)
		{
			if(DamageCost_Flag)
			{
				if(!damageCostOnce)
				{
					DamageCost_Intermediate = coin_Script.DamageCost-10;
					damageCostOnce = true;
					// Clamped so a cost under 10 counts from 0 rather than a negative number; a
					// cost of 4 shows 0, 1, 2, 3, 4.
					if(DamageCost_Intermediate <= 0)
					{
						DamageCost_Intermediate = 0;
					}
				}
				if(DamageCost_Intermediate < (coin_Script.DamageCost) && damageCostOnce)
				{
					DamageCost_Intermediate += 1;
				}
				else
				{
					
					TripIncome_Flag = true;	
				}
			}
		}
		if(LevelComplete.levelCompleted)
		{			
			if(TripIncome_Flag)
			{
				if(!tripIncomeOnce)
				{
					TripIncome_Intermediate = (coin_Script.totalIncomeOfPlayer)-10;
					tripIncomeOnce = true;
					if(TripIncome_Intermediate <= 0)
					{
						TripIncome_Intermediate = 0;
					}
				}
				if(TripIncome_Intermediate < (coin_Script.totalIncomeOfPlayer) && tripIncomeOnce)
				{
					TripIncome_Intermediate +=1;	
				}
				else
				{
					// Marks the end of the count-up; the ad check below waits for this static
					// flag.
					CoinsScript.totalCoinsOfPlayer_Flag = true;
				}
			}
		}
		TripValue_Text.text = ""+TripValue_Intermediate;
		DamageCost_Text.text = ""+DamageCost_Intermediate;
		TripIncome_Text.text = ""+TripIncome_Intermediate;
		// The cast binds before the division. A timer of 125.7 becomes 125, giving 2 minutes and 5
		// seconds, shown as " 02 : 05".
		int timetakenmins = (int)Timer.timer/60; 
		int timetakenSecs = (int)Timer.timer%60;
		
		if(timetakenmins<10)
		{
			mins = "0"+timetakenmins;
		}
		else
		{
			mins = ""+timetakenmins;
		}
		
		if(timetakenSecs<10)
		{
			secs = "0"+timetakenSecs;
		}
		else
		{
			secs = ""+timetakenSecs;
		}
		
		timeTaken_Text.text = " "+mins+" : "+secs;
		
		// adAlreadyCalled limits the interstitial to one load-and-show per panel instance.
		if(!adAlreadyCalled)
		{
			if(CoinsScript.totalCoinsOfPlayer_Flag)
			{
				Debug.Log("level Complete");
				
				com.brirevio.ad.BrireVioAds.getInstance().loadInterstitialAds();
				com.brirevio.ad.BrireVioAds.getInstance().interstitialAds(); 
				Debug.Log("Level Complete Ads");
				adAlreadyCalled = true;
			}			
		}
	}
	void ShowAdss()
	{
	}
}
