using UnityEngine;
using UnityEngine.UI;
using Lean;

public class MainMenu_btns : MonoBehaviour {
		
	//	Declaring variables
	[SerializeField]
	private string gameLink;		// game link

	[SerializeField]
	private Sprite M_On;			//	music on sprite

	[SerializeField]
	private Sprite M_Off;			//	music off sprite

	[SerializeField]
	private Sprite Sou_On;			//	sound on sprite

	[SerializeField]
	private Sprite Sou_Off;			//	sound off sprite


	[SerializeField]
	private Image Music_Component;	//	music component

	[SerializeField]
	private Image Sound_Component;	//	sound component

	// Use it for the Scene Name
	[SerializeField]
	private string SceneName;		//	declaring scene name
	
	private static int adsCount=0;	//	declaring ads count
	
	public GameObject helpObject;	//	help object
	public GameObject aboutObject;	//	about object
	public GameObject ExitPanel;	//	exit panel
	
	private AudioSource mainMenuAudio; // Audio source component
	public AudioClip buttonClick; // audio clip of on click on any button

	void Start () 
	{
        //  declaring exit panel scale at 0 axis(disable)
		ExitPanel.GetComponent<RectTransform>().localScale = new Vector3( 0f, 0f, 0f);
		
		com.brirevio.ad.BrireVioAds.getInstance().setListener(transform.name);

        //	android platform login
		com.brirevio.ad.BrireVioAds.getInstance().init();
		com.brirevio.ad.BrireVioAds.getInstance().login();

        //  Initially language is set to English

        LeanLocalization.Instance.SetLanguage("English");

		//	initial state of help and about object(false)
		
		helpObject.SetActive(false);
		aboutObject.SetActive(false);


		//	Sound mute flag reloading
		if((MountainRideMemoryHandler.GetSoundMuted()).Contains("YES"))
		{
			AudioController.audioMute = true; 
			
		}
		else
		{
			AudioController.audioMute = false;
		}
        //  sound on and off
		if(AudioController.audioMute)
		{
			Sound_Component.sprite = Sou_Off;
		}
		else
		{
			Sound_Component.sprite = Sou_On;
		}

        //  music on and off
        AudioController.musicMute = MountainRideMemoryHandler.GetMusicMuted().Contains("YES");
        if (AudioController.musicMute)
        {
            Music_Component.sprite = M_Off;
        }
        else
        {
            Music_Component.sprite = M_On;
        }

        //	declaring ads count at 0
		adsCount = 0;
		
		if(!AudioController.audioMute)
		{
			AudioListener.volume = 1f;
		}

        mainMenuAudio = GetComponent<AudioSource>();
        mainMenuAudio.clip = buttonClick;
	}


	public void ExitWindows()
	{
		Debug.Log("Exit Window called");
		
		ExitPanel.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	public void ExitTheGame()
	{
		Resources.UnloadUnusedAssets();
		Application.Quit();
	}



	public void DontExitGame()
	{
		ExitPanel.GetComponent<RectTransform>().localScale = new Vector3( 0f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(!helpObject.activeInHierarchy && !aboutObject.activeInHierarchy)
			{
				adsCount = 2;
				if(adsCount >= 2)
				{
					adsCount = 0;
					com.brirevio.ad.BrireVioAds.getInstance().exit();
				}
				else
				{
					if(LeanLocalization.Instance.CurrentLanguage.Contains("English"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("再次点击返回可退出游戏。");
					}
					else if(LeanLocalization.Instance.CurrentLanguage.Contains("French"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("Appuyez à nouveau sur retour pour quitter le jeu!!!");
					}
					else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("Premi indietro nuovamente per uscire dal gioco!!!");
					}
					else if(LeanLocalization.Instance.CurrentLanguage.Contains("German"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("Erneut auf „Zurück“ drücken, beendet das Spiel!!!");
					}
					else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("Pulsa atrás de nuevo para salir del juego!!!");
					}
					else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
					{
						GetComponent<ShowToast>().showToastOnUiThread("Prima voltar novamente para sair do jogo!!!");
					}
				}
			}
			if(helpObject.activeInHierarchy)
			{
				helpObject.SetActive(false);
			}
			if(aboutObject.activeInHierarchy)
			{
				aboutObject.SetActive(false);
			}
		}
	}
	
	public void PlayBtn()
	{
        //  function for playbtn

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }
        
        Application.LoadLevel("LevelSelection");
	
		Resources.UnloadUnusedAssets();
	}
	
	public void LanguageBUtton()
	{
        //  function for language selection btn

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        Application.LoadLevel("LanguageSelection");
		
		Resources.UnloadUnusedAssets();
	}
	
	
	public void MoreGames_Btn(string URL)
	{
        //  function for more games url

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        Application.OpenURL(URL);
	}
	public void Share_Btn()
	{
        //  function for share game in the app

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Mountain Drive");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I Played amazing Mountain Drive game! Want to experience mountain ride, then you can download from below link for FREE.\n"+gameLink);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
		
	}
	public void Rateus_Btn()
	{
        //  function for rating the game

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        Application.OpenURL(gameLink);
	}
	
	public void Sound_Btn()
	{
        //  function for sound button

        if (Sound_Component.sprite == Sou_On)
        {
            Sound_Component.sprite = Sou_Off;
            AudioController.audioMute = true;
            MountainRideMemoryHandler.SetSoundMuted("YES");
        }
        else
        {
            Sound_Component.sprite = Sou_On;
            AudioController.audioMute = false;

            if (!AudioController.audioMute)
            {
                mainMenuAudio.PlayOneShot(buttonClick);
            }

            MountainRideMemoryHandler.SetSoundMuted("NO");
        }
	}

	public void Music_Btn()
	{
        if (Music_Component.sprite == M_On)
        {
            Music_Component.sprite = M_Off;
            AudioController.musicMute = true;
            AudioListener.volume = 0f;
			MountainRideMemoryHandler.SetMusicMuted ("YES");
        }
        else
        {
            Music_Component.sprite = M_On;
            AudioController.musicMute = false;
            AudioListener.volume = 1f;

			MountainRideMemoryHandler.SetMusicMuted ("NO");
            
            mainMenuAudio.PlayOneShot(buttonClick);
        }
		
	}
	public void HelpButton()
	{
        //  function for help button

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        helpObject.SetActive(true);
	}
	public void HelpButtonBack()
	{
        //  function for help back button

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        helpObject.SetActive(false);
	}
	public void AboutButton()
	{
        //  function for about button

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        aboutObject.SetActive(true);
	}
	public void AboutButtonBack()
	{
        //  function for about back button

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        aboutObject.SetActive(false);
	}
	// Gameplay Scene is the second scene that needs to be loadded like Play button
	public void Scene_Btn(string SceneName)
	{
        //	This function is mainly used to change scenes

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        Application.LoadLevel(SceneName);
		Resources.UnloadUnusedAssets();
	}
	// used for back scene buttons
	public void Back_Btn(string SceneName)
	{
        //  back button  to change scenes

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

        Application.LoadLevel(SceneName);
		Resources.UnloadUnusedAssets();
	}

	public void LeaderBoard_Btn(string SceneName)
	{
        //  scene for leaderboard button

        if (!AudioController.audioMute)
        {
            mainMenuAudio.PlayOneShot(buttonClick);
        }

		Application.LoadLevel(SceneName);
		Resources.UnloadUnusedAssets();
	}
}
