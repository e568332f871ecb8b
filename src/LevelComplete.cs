/*
 * Ends the level when a Bus-tagged collider enters this trigger. It shows LevelCompleteUI, hides
 * UI, pauses time, silences audio unless muted, and clears the checkpoint state.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public static bool levelCompleted = false;
	private GameObject levelCompleteUI;
	private GameObject UI;
	// Use this for initialization
	void Start () {

		
		Time.timeScale = 1f;

		levelCompleted = false;
		
		levelCompleteUI = GameObject.Find("LevelCompleteUI");

	}

	void OnTriggerEnter(Collider collider)
	{
		
		if(collider.gameObject.tag == "Bus")
		{
			UI = GameObject.Find("UI");
			levelCompleteUI.transform.localScale = new Vector3(1f, 1f, 1f);
			// Unlocks a next level only below index 9 and only past the stored value; for example,
			// index 4 raises a stored 3 to 5.
			if(LevelSelection.levelIndex < 9 && LevelSelection.levelIndex + 1 > MountainRideMemoryHandler.GetLevelCrossed())
			{
				MountainRideMemoryHandler.SetLevelCrossed(LevelSelection.levelIndex + 1);
			}
			UI.transform.localScale = Vector3.zero;
			Time.timeScale = 0f;
			levelCompleted = true;
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0;
			}
			PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
			CheckPoints.isCheckpointReached = false;
			CPReset.damageCheck = false;
			CPReset.oneHealth = false;
		}
		
	}

	
}
