/*
 * Runs the in-level pause menu and the driving-view toggles. Each touch is raycast from the UI
 * camera and dispatched by the hit collider's name. Button handlers show a pressed sprite when a
 * touch begins and act when it ends. Pausing sets the static pause flag, sets Time.timeScale to 0,
 * silences the listener and stops the countdown; resuming starts the countdown and restores
 * volume. Retry, Quit and the back key name a target in LoadingScreen.loadSceneName, then load
 * "LoadingScene".
 */
using UnityEngine;
using System.Collections;

public class PauseMenuUI : MonoBehaviour
{
	public Camera camera;
	
	//Get PauseBtn
	Transform pauseBtn;
	Transform pauseBar;
	Transform resumeBtn;
	Transform retryBtn;
	Transform quitBtn;
	Transform countDown;
	
	Touch[]myTouch;
	int TouchCount;
	
	public Sprite[]pauseBtn_Sprite;
	public Sprite[]resumeBtn_Sprite;
	public Sprite[]retryBtn_Sprite;
	public Sprite[]quitBtn_Sprite;
	
	public static bool pause=false;
	
	GameObject driverCamera;
	GameObject headLight;
	
	public GameObject lightControl;
	
	void Awake()
	{
		// While audio is not muted, the level starts silent and StartSound restores full volume
		// after three seconds.
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 0;
			StartCoroutine(StartSound());
		}
	}
	
	void Start ()
	{
		// The pause button, pause bar and countdown must be this object's first three children,
		// and the bar's first three must be Resume, Retry and Quit in that order.
		pauseBtn = transform.GetChild(0);
		pauseBar = transform.GetChild(1);
		countDown = transform.GetChild(2);
		
		resumeBtn = pauseBar.GetChild(0);
		retryBtn = pauseBar.GetChild(1);
		quitBtn = pauseBar.GetChild(2);
		pause = false;
		
		// GameObject.Find only finds active objects, so both lookups run while camera and
		// spotlight are still active; the references are kept because later Finds would miss them
		// once deactivated.
		driverCamera = GameObject.Find("DriverCamera");
		driverCamera.SetActive(false);
		
		headLight = GameObject.Find("Spotlight");
		headLight.SetActive(false);
		lightControl.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		touchDetection();
		BackKeyFunction();
		
		if(GameOver.gameOver || LevelComplete.levelCompleted)
		{
			headLight.SetActive(false);
			lightControl.SetActive(false);
		}
	}
	
	void touchDetection()
	{
		if (Input.touchCount > 0)
		{
			TouchCount = Input.touchCount;
			myTouch = Input.touches;
			
			for(int i=0; i<TouchCount; i++)
			{
				UIDetection(myTouch[i]);
			}
		}
	}
	
	void UIDetection(Touch myTouch)
	{
		Ray ray = camera.ScreenPointToRay(myTouch.position);
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit, Mathf.Infinity))
		{
			//Detact PauseButton
			if (hit.collider.gameObject.name.Equals("PauseButton"))
			{
				PauseButton_Function(myTouch);
			}
			//Detec Resume Button
			else if(hit.collider.gameObject.name.Equals("Resume"))
			{
				ResumeButton_Function(myTouch);
			}
			//Detect Retry Button
			else if(hit.collider.gameObject.name.Equals("Retry"))
			{
				if (myTouch.phase == TouchPhase.Ended)
				{
					// On release the checkpoint key and flags are cleared so the reload starts
					// from the level start; BusDataBase reads the same key.
					PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
					CPReset.damageCheck = false;
	                TerrainDetector.isHalfLife = false;
	                CheckPoints.isCheckpointReached = false;

	                CPReset.oneHealth = false;
				}
				RetryButton_Function(myTouch);
			}
			//Detect Quit Button
			else if(hit.collider.gameObject.name.Equals("Quit"))
			{
                // These resets run for every phase of a touch on Quit, not only on release.
                CPReset.maxAds = 0;
				CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
				QuitButton_Function(myTouch);
			}
			else if(hit.collider.gameObject.name.Equals("CameraButton"))
			{
				CameraChange();
			}
		}
	}
	
	public void PauseGameNow()
	{
        //Adds
        com.brirevio.ad.BrireVioAds.getInstance().loadInterstitialAds();
        com.brirevio.ad.BrireVioAds.getInstance().interstitialAds();
        Debug.Log("game pause  Ads");

		// The ad above is shown regardless; pausing only happens while play is ongoing, no health
		// popup is up and the game is not already paused.
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			GameObject.Find("AudioSource").GetComponent<OneShotAudioPlay>().PopUp_Sound_Func();
			
			pauseBtn.gameObject.GetComponent<SpriteRenderer>().sprite = pauseBtn_Sprite[0];
			pauseBar.GetComponent<Animator>().SetTrigger("PauseOn");
			pause = true;
			Time.timeScale = 0;
			countDown.gameObject.GetComponent<CountDown>().ForceDeactivateCountDown();
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0;
			}
		}
	}
	
	void PauseButton_Function(Touch myTouch)
	{
		if (myTouch.phase == TouchPhase.Began && !pause)
		{
			// Index 1 is shown while the finger is down; index 0 is restored on release.
			pauseBtn.gameObject.GetComponent<SpriteRenderer>().sprite = pauseBtn_Sprite[1];
		}
		else if (myTouch.phase == TouchPhase.Ended && !pause)
		{
			GameObject.Find("AudioSource").GetComponent<OneShotAudioPlay>().PopUp_Sound_Func();
			
			pauseBtn.gameObject.GetComponent<SpriteRenderer>().sprite = pauseBtn_Sprite[0];
			pauseBar.GetComponent<Animator>().SetTrigger("PauseOn");
			
			PauseGame();
		}
	}
	
	void PauseGame()
	{
		pause = true;
		Time.timeScale = 0;
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 0;
		}
		countDown.gameObject.GetComponent<CountDown>().ForceDeactivateCountDown();
        Debug.Log("22222222222222222");
	}
	
	void ResumeButton_Function(Touch myTouch)
	{
		if (myTouch.phase == TouchPhase.Began)
		{
			// The resume button uses the opposite order: index 0 while pressed, index 1
			// afterwards.
			resumeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = resumeBtn_Sprite[0];
		}
		else if (myTouch.phase == TouchPhase.Ended)
		{
			// Time.timeScale is not changed here; the countdown starts before ResumeGame clears
			// the pause flag.
			countDown.gameObject.GetComponent<CountDown>().ActivateCountDown();
			ResumeGame();
		}
	}
	
	void ResumeGame()
	{
		pause = false;
		resumeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = resumeBtn_Sprite[1];
		pauseBar.GetComponent<Animator>().SetTrigger("PauseOff");
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 1;
		}
	}
	
	void RetryButton_Function(Touch myTouch)
	{
		if (myTouch.phase == TouchPhase.Began)
		{
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[1];
		}
		else if (myTouch.phase == TouchPhase.Ended)
		{
			// Time is unfrozen before Invoke because Invoke delays in scaled time and would not
			// fire at a time scale of 0.
			Time.timeScale = 1;
			pause = false;
			
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[0];
			pauseBar.GetComponent<Animator>().SetTrigger("PauseOff");
			Invoke("RetryGame",0.5f);
		}
	}
	
	void RetryGame()
	{
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 1;
		}
		// Reloads the current level through the loading scene.
		LoadingScreen.loadSceneName = Application.loadedLevelName;
		Application.LoadLevel("LoadingScene");
		Resources.UnloadUnusedAssets();
	}
	
	void QuitButton_Function(Touch myTouch)
	{
		if (myTouch.phase == TouchPhase.Began)
		{
			quitBtn.gameObject.GetComponent<SpriteRenderer>().sprite = quitBtn_Sprite[1];
		}
		else if (myTouch.phase == TouchPhase.Ended)
		{
			Time.timeScale = 1;
			pause = false;
			quitBtn.gameObject.GetComponent<SpriteRenderer>().sprite = quitBtn_Sprite[0];
			pauseBar.GetComponent<Animator>().SetTrigger("PauseOff");
			Invoke("QuitGame",0.5f);
		}
	}
	
	void QuitGame()
	{
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 1;	
		}
		LoadingScreen.loadSceneName = "MainMenu";
		Application.LoadLevel("LoadingScene");
		Resources.UnloadUnusedAssets();
	}
	
	public void CameraChange()
	{
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			// Records that the camera tutorial has been seen before toggling.
			MountainRideMemoryHandler.SetCameraTutorialShown("YES");
			if(!driverCamera.activeInHierarchy)
			{
				driverCamera.SetActive(true);
				// WeatherManager.isDriverCam mirrors whether the driver camera is active.
				WeatherManager.isDriverCam=true;
			}
			else
			{
				driverCamera.SetActive(false);
				WeatherManager.isDriverCam=false;
			}
		}
	}
	
	public void TurnOnOffHeadLamp()
	{
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			MountainRideMemoryHandler.SetHeadlightTutorialShown("YES");
			
			if(!headLight.activeInHierarchy)
			{
				headLight.SetActive(true);
				lightControl.SetActive(true);
			}
			else
			{
				headLight.SetActive(false);
				lightControl.SetActive(false);
			}
		}
	}
	
	public void UpperLight()
	{
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			// UpperLight, MidLight and DipperLight tilt the spotlight to -12, 0 and 12 degrees
			// about its local X axis.
			headLight.transform.localRotation = Quaternion.Euler(-12,0,0);
		}
	}
	
	public void MidLight()
	{
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			headLight.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	public void DipperLight()
	{
		if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow && !pause)
		{
			headLight.transform.localRotation = Quaternion.Euler(12,0,0);
		}
	}
	
	void BackKeyFunction()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// During play Escape toggles pause; after game over, level completion or while the
			// health popup shows, it goes to the main menu instead.
			if(!GameOver.gameOver && !LevelComplete.levelCompleted && !UI_Script.increaseHealthShow)
			{
				if(!pause)
				{
					print("Hello");
					pauseBar.GetComponent<Animator>().SetTrigger("PauseOn");
					PauseGame();
				}
				else
				{
					countDown.gameObject.GetComponent<CountDown>().ActivateCountDown();
					ResumeGame();
				}
			}
			else
			{
				LoadingScreen.loadSceneName = "MainMenu";
				Application.LoadLevel("LoadingScene");
				Resources.UnloadUnusedAssets();
			}
		}
	}
	
	IEnumerator StartSound()
	{
		// WaitForSeconds uses scaled time, so a pause during these three seconds delays the
		// restore.
		yield return new WaitForSeconds(3);
		AudioListener.volume = 1;
	}
}
