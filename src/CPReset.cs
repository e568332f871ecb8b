using UnityEngine;

//script is used to clear previous checkpoint and reset all data  
public class CPReset : MonoBehaviour {
	
	public static int maxAds;
	public static bool damageCheck;
	
	// Use this for initialization
	void Start () {
		
		ResetDataOnLoadLevel ();
		
	}
	// resetting data
	public void ResetDataOnLoadLevel()
	{
		PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
		maxAds = 0;
		
		damageCheck = false;
		TerrainDetector.isHalfLife = false;
		oneHealth = false;

		// IMPORTANT TO SET TO FALSE after loading checkpoint
		CheckPoints.isCheckpointReached = false;
	}
	
	public static bool oneHealth;
	
}
