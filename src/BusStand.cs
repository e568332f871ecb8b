using UnityEngine;
// Activates bus stand representing respective bus 
public class BusStand : MonoBehaviour {

	public GameObject[] BusStand_Object; // all bus stand objects will be stored in this array
	// Use this for initialization
	void Start () {
		// Enable bus stand of respective bus
		BusStand_Object[LevelSelection.levelIndex].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
