/*
 * Scrolls a horizontal strip of level cards with arrow touches and shows the stored stats for the
 * card in view. The static levelIndex, which GameOver also reads, starts at the number of levels
 * crossed. Each arrow step moves the strip's target 4 units, and Update eases the strip toward it
 * and redraws the texts every frame. GetPlayerData must run after every index change, because
 * ShowPlayerData only formats cached values. Cards beyond the crossed count show a lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public TripData tripData;
	Transform Levels;
    public Camera camera;
	public static int levelIndex;

    Touch[] myTouch;
    int TouchCount;
    Vector3 prevTouchPos;

    public Vector3 newPosition;
	float deltaPosition;

    int bestTime;
    int min;
    int sec;

    int highestIncome;
    int totalCoinsOfPlayer;

    Text bestTime_Text;
    Text tripValue_Text;
    Text highestIncome_Text;
    Text totalCoinsOfPlayer_Text;

    public GameObject levelLocked;
    public GameObject lockBackground;

    int levelCompleted;
	// Use this for initialization
	void Start () {
		Levels = transform.GetChild (0);

		levelCompleted = MountainRideMemoryHandler.GetLevelCrossed ();
        levelIndex = levelCompleted;

        // Each level sits 4 units further right, so starting at level 3 shifts the strip 12 units
        // left.
        newPosition = Levels.transform.position - Vector3.right * 4 * levelIndex;
        Levels.transform.position = newPosition;

        bestTime_Text = transform.GetChild(6).GetChild(0).GetComponent<Text>();
        tripValue_Text = transform.GetChild(6).GetChild(1).GetComponent<Text>();
        highestIncome_Text = transform.GetChild(6).GetChild(2).GetComponent<Text>();
        totalCoinsOfPlayer_Text = transform.GetChild(6).GetChild(3).GetComponent<Text>();

        tripData = GameObject.Find("TripData").GetComponent<TripData>();

        GetPlayerData();
	}
	
	// Update is called once per frame
	void Update () {
        touchDetection();

        // Covers 10% of the remaining gap per frame, so arrow taps glide instead of jumping.
        Levels.transform.position = Vector3.Lerp(Levels.transform.position, newPosition, 0.1f);
        ShowPlayerData();

		//Back key
		if(Input.GetKeyUp(KeyCode.Escape)){
			LoadingScreen.loadSceneName = "MainMenu";
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("LoadingScene");	//LOADING SCENE
			Resources.UnloadUnusedAssets();
		}

        // Levels up to the crossed count are open; with 2 crossed, levels 0 to 2 are playable and
        // level 3 shows the lock.
        if (levelIndex <= levelCompleted)
        {
            levelLocked.SetActive(false);
            lockBackground.SetActive(false);
        }
        else
        {
            levelLocked.SetActive(true);
            lockBackground.SetActive(true);
        }
	}

    void touchDetection()
    {
        if (Input.touchCount > 0)
        {
            TouchCount = Input.touchCount;
            myTouch = Input.touches;
            for (int i = 0; i < TouchCount; i++) {
                DetectObject(myTouch[i]);
            }
        }
    }

    void DetectObject(Touch myTouch)
    {
        Ray ray = camera.ScreenPointToRay(myTouch.position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.collider.gameObject.name.Equals("Right_Arrow"))
            {
                // The arrows act only on touch release, and the index stays within 0 to 9.
                if (myTouch.phase == TouchPhase.Ended && levelIndex < 9)
                {
                    levelIndex += 1;
                    newPosition -= Vector3.right * 4;
                    GetPlayerData();
                }
            }
            else if (hit.collider.gameObject.name.Equals("Left_Arrow") && myTouch.phase == TouchPhase.Ended && levelIndex > 0) {
                 levelIndex -= 1;
                 newPosition += Vector3.right * 4;
                 GetPlayerData();
            }
        }
    }

    void GetPlayerData()
    {
        // PlayerPrefs returns 0 for a missing key, so an unplayed level shows 0 : 0 and income 0.
        bestTime = PlayerPrefs.GetInt("Level" + levelIndex.ToString());
        highestIncome = PlayerPrefs.GetInt("mountainRide_highestIncomeEarnOfLevel" + levelIndex.ToString());
        totalCoinsOfPlayer = PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");
        // Best time is stored in seconds: 135 shows as "2 : 15", and seconds are not zero-padded,
        // so 65 shows as "1 : 5".
        min = bestTime / 60;
        sec = bestTime % 60;
    }

    void ShowPlayerData()
    {
        bestTime_Text.text = min.ToString() + " : " + sec.ToString();
        // tripValue is indexed by levelIndex, so it needs an entry for each level from 0 to 9.
        tripValue_Text.text = tripData.tripValue[levelIndex].ToString();
        highestIncome_Text.text = highestIncome.ToString();
        totalCoinsOfPlayer_Text.text = totalCoinsOfPlayer.ToString();
    }
}
