using UnityEngine;

using UnityEngine.UI;

public class CheckPoints : MonoBehaviour {
	public Text cp;	
	public static Vector3 CheckpointPosition;
	public static Vector3 CheckpointRotation;
	public static bool isCheckpointReached = false ;

	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		// subscribing to the text , on which text will be shown telling player they have reached checkpoint
		cp = GameObject.Find("CheckpointText").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// function to hide text on text variable 
	void HideText()
	{
		cp.text = string.Empty;
	}

	//on collision with checkpoint
	void OnTriggerEnter (Collider trigger)
	{
		// if the collider name matches the cp name . Starting from Checkpoint_001 to Checkpoint_023
		if(trigger.name == "Checkpoint_001" ||
			trigger.name == "Checkpoint_002" ||
			trigger.name == "Checkpoint_003" ||
			trigger.name == "Checkpoint_004" ||
			trigger.name == "Checkpoint_005" ||
			trigger.name == "Checkpoint_006" ||
			trigger.name == "Checkpoint_007" ||
			trigger.name == "Checkpoint_008" ||
			trigger.name == "Checkpoint_009" ||
			trigger.name == "Checkpoint_010" ||
			trigger.name == "Checkpoint_011" ||
			trigger.name == "Checkpoint_012" ||
			trigger.name == "Checkpoint_013" ||
			trigger.name == "Checkpoint_014" ||
			trigger.name == "Checkpoint_015" ||
			trigger.name == "Checkpoint_016" ||
			trigger.name == "Checkpoint_017" ||
			trigger.name == "Checkpoint_018" ||
			trigger.name == "Checkpoint_019" ||
			trigger.name == "Checkpoint_020" ||
			trigger.name == "Checkpoint_021" ||
			trigger.name == "Checkpoint_022" ||
			trigger.name == "Checkpoint_023" )
		{
			// store the position of checkpoint in player 
			PlayerPrefs.SetInt("LevelIndexerCheckPoint",LevelSelection.levelIndex);
			CheckpointPosition =  new Vector3 (trigger.gameObject.transform.position.x, trigger.gameObject.transform.position.y, trigger.gameObject.transform.position.z);
			// if level is 7,8,9,10 store the actual rotation of bus by adding 180 degrees in euler angle
			// We have not stored euler angles for whole level , only 4 Levels of Level selection.
			if(LevelSelection.levelIndex + 1 == 7 ||
				LevelSelection.levelIndex + 1 == 8 ||
				LevelSelection.levelIndex + 1 == 9 ||
				LevelSelection.levelIndex + 1 == 10 )
			{
				CheckpointRotation =  new Vector3 (trigger.gameObject.transform.eulerAngles.x, trigger.gameObject.transform.eulerAngles.y + 180, trigger.gameObject.transform.eulerAngles.z);
			}
			else{
				CheckpointRotation =  new Vector3 (trigger.gameObject.transform.eulerAngles.x, trigger.gameObject.transform.eulerAngles.y, trigger.gameObject.transform.eulerAngles.z);	
			}

			isCheckpointReached = true;
			// set text as reached checkpoint and calling to remove text
			cp.text = "达到了检查点";
			Invoke("HideText",3f); 
		}
		
		
	}


}
