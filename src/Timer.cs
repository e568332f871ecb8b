/*
 * Counts elapsed play time in a shared static and shows it as mm:ss in the attached Text. Once the
 * level is complete, it saves that time as the level's best time in PlayerPrefs.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    public static float timer = 0;
    
    private UnityEngine.UI.Text timer_Text;
    private int min;
	private int sec;
    private int levelBest_Time;
	
	public CoinsScript coinScript;	
	private string mins,secs;
	
	// Use this for initialization
	void Start () {
        timer_Text = gameObject.GetComponent<UnityEngine.UI.Text>();
        timer = 0;
        levelBest_Time = PlayerPrefs.GetInt("Level"+LevelSelection.levelIndex);
        
	}
	
	// Update is called once per frame
	void Update () {
	    if(!GameOver.gameOver && !LevelComplete.levelCompleted)
	    {
	        CalculateTime();
	    }
        else if (LevelComplete.levelCompleted)
        {
            // A stored 0 means there is no record yet, so it is replaced. Otherwise the time is
            // saved only when it is not slower: a best of 95 and a run of 80 stores 80.
            if (levelBest_Time >= (int)timer && levelBest_Time != 0)
            {
                PlayerPrefs.SetInt("Level" + LevelSelection.levelIndex, (int)timer);
            }
            else if (levelBest_Time == 0)
            {
                PlayerPrefs.SetInt("Level" + LevelSelection.levelIndex, (int)timer);
            }
        }
        if(min<10)
        {
            mins="0"+min.ToString();
        }
        else
        {
            mins=min.ToString();
        }
        if(sec<10)
        {
            secs="0"+sec.ToString();
        }
        else
        {
            secs=sec.ToString();
        }
        timer_Text.text = mins+":"+secs;
	}
	
	void CalculateTime()
    {
        timer += Time.deltaTime;
        // Whole seconds are split into minutes and a remainder: 125.7 gives 2 and 5, which shows
        // as 02:05.
        min = (int)timer / 60;
		sec = (int)timer % 60;
    }	
}
