/*
 * Sets the static rain flag from the clock and a random roll. When timeNow is 18 or later, or
 * between 0 and 3, and neither inTunnel nor isDriverCam is set, the roll picks the weather;
 * otherwise both flags are cleared every frame.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour {

    int randWeather;
    public static bool isRaining;
    public static bool isSnowing;
    public static bool inTunnel;
    public static float timeNow;
    public static bool isDriverCam;
	// Use this for initialization
	void Start () {
        isSnowing = false;
        isRaining = false;
        // Integer Random.Range excludes its upper bound, so this first roll is 0 to 4. Rolls of 1,
        // 3 and 4 turn rain on.
        randWeather = Random.Range(0, 5);
        inTunnel = false;
        isDriverCam = false;

	}
	
	// Update is called once per frame
	void Update () {
	    if( (timeNow >= 18 || (timeNow >= 0 && timeNow <= 3))
            && !inTunnel && !isDriverCam)
        {
            switch (randWeather)
            {
                case 0:
                    {
                        isSnowing = false;
                        break;
                    }
                case 1:
                    {
                        isRaining = true;
                        break; 
                    }
                case 2:
                    {
                        isSnowing = false;
                        break;
                    }
                case 3:
                    {
                        isRaining = true;
                        break;
                    }
                case 4:
                    {
                        isRaining = true;
                        isSnowing = false;
                        break;
                    }
                case 5:
                    {
                        isRaining = false;
                        isSnowing = false;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
	    else
        {
            isRaining = false;
            isSnowing = false;
	        // Rerolled every frame outside the rain window, here from 0 to 3, so the value held
	        // when night begins decides the weather.
	        randWeather = Random.Range(0, 4);
        }
	}
}
