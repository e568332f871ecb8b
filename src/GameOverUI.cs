/*
 * Runs the game-over screen. Every frame it casts a ray from the assigned camera through each
 * touch and reacts to colliders named Home or PlayAgain. While GameOver.gameOver is set, it also
 * refreshes the damage cost and elapsed time texts. A button shows its pressed sprite when a touch
 * begins on it. When the touch ends, it sets the time scale back to 1, silences audio unless
 * muted, and loads LoadingScene with the target stored in LoadingScreen.loadSceneName. The static
 * flags on other classes are reset before each button handler runs, whatever the touch phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour {

	public Camera camera;

	private bool once = true;

	public GameObject Coins;
	private CoinsScript coin_Script;

	private Transform gameOverScreen;
	private Transform homeBtn;
	private Transform retryBtn;

	private Touch[] myTouch;
	private int TouchCount;

	public Sprite[] homeBtn_Sprite;
	public Sprite[] retryBtn_Sprite;

	// Use this for initialization
	void Start () {
	
		// The code relies on child order: child 0 is the screen, with home at 0 and retry at 1,
		// and child 1 holds the damage cost text and the time text.
		gameOverScreen = transform.GetChild(0);
		homeBtn = gameOverScreen.GetChild(0);
		retryBtn = gameOverScreen.GetChild(1);

		DamageCost_Text = transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>();
		timeTaken_Text = transform.GetChild(1).GetChild(1).GetComponent<Text>();

		coin_Script = Coins.gameObject.GetComponent<CoinsScript>();

		adAlreadyCalled = false;

	}
	
	// Update is called once per frame
	void Update () {
	
		touchDetection();
		DamageCost_Func();

	}

	void touchDetection()
	{
		if(Input.touchCount > 0)
		{
			
			TouchCount = Input.touchCount;
			
			myTouch = Input.touches;
			
			for(int i = 0 ; i < TouchCount ; i++)
			{
				UIDetection(myTouch[i]);
			}
			
		}
		else
		{
			
			
		}
	}
	
	void UIDetection(Touch myTouch)
	{
		
		Ray pointingRay = camera.ScreenPointToRay(myTouch.position);
		RaycastHit hit ;
		
		if(Physics.Raycast(pointingRay, out hit, Mathf.Infinity))
		{
			if(hit.collider.gameObject.name.Equals("Home"))
			{
				CPReset.maxAds = 0;
				CPReset.damageCheck = false;
				TerrainDetector.isHalfLife = false;
				HomeButton_Function(myTouch);
			}
			else if(hit.collider.gameObject.name.Equals("PlayAgain"))
			{
				PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
				CPReset.damageCheck = false;
				TerrainDetector.isHalfLife = false;
				CheckPoints.isCheckpointReached = false;
				CPReset.oneHealth = false;
				RetryButton_Function(myTouch);
			}

		}
		
	}
	
	void HomeButton_Function(Touch myTouch)
	{
		
		// Only Began and Ended do anything, so a touch that moves or stays still leaves the sprite
		// as it is.
		if(myTouch.phase == TouchPhase.Began)
		{
			 homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[1];
			
		}else if(myTouch.phase == TouchPhase.Ended)
		{
			Time.timeScale = 1f;
			
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0;
			}
			
			 homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[0];

			LoadingScreen.loadSceneName = "MainMenu";
			Application.LoadLevel("LoadingScene");
			
			Resources.UnloadUnusedAssets();
		}
		
	}
	
	void RetryButton_Function(Touch myTouch)
	{
		
		if(myTouch.phase == TouchPhase.Began)
		{
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[1];
			
		}else if(myTouch.phase == TouchPhase.Ended)
		{

			Time.timeScale = 1f;
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0;
			}
			
			retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[0];
			
			LoadingScreen.loadSceneName = Application.loadedLevelName;
			Application.LoadLevel("LoadingScene");
			
			Resources.UnloadUnusedAssets();
		}
		
	}

	/// <summary>
	/// Goes to level selection rather than the current level, and resets only the time scale.
	/// </summary>
	public void RetryGame()
	{

		Time.timeScale = 1f;
		LoadingScreen.loadSceneName = "LevelSelection";
		Application.LoadLevel("LoadingScene");
		Resources.UnloadUnusedAssets();

	}

	string mins;
	string secs;
	private Text DamageCost_Text;
	private Text timeTaken_Text;

	private bool adAlreadyCalled;

	void DamageCost_Func()
	{
		if(GameOver.gameOver)
		{

			// The cast comes before the division; for example, Timer.timer 125.7 gives 125, which
			// is 2 minutes and 5 seconds and shows as " 02 : 05".
			int mintTaken = (int)Timer.timer / 60;
			int secTaken = (int)Timer.timer % 60;

			if(mintTaken < 10)
			{
				mins = "0" + mintTaken.ToString();
			}
			else
			{
				mins = mintTaken.ToString();
			}

			if(secTaken < 10)
			{
				secs = "0" + secTaken.ToString();
			}
			else
			{
				secs = secTaken.ToString();
			}


			DamageCost_Text.text = coin_Script.DamageCost.ToString();
			timeTaken_Text.text = " " + mins + " : " + secs;
		}
	}

}
