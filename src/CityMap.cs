using UnityEngine;

public class CityMap : MonoBehaviour {

	private GameObject Bus;//bus object
	public Camera camera_Map;//camera for map
	private Transform BusIndicator;//element reaching bus on map where bus is located
	private float BusIndicator_local_XPos;//horizontal position 

	private float BusIndicator_local_YPos;//vertical  position 
	
	// Use this for initialization
	void Start () {
		// initializing object
		BusIndicator = transform.GetChild(1);
	}
	
	// Update is called once per frame
	void Update () {
		if(Bus != null){
			LocateBusOnMap();//function to locate bus on the map
		}
		else{
			SearchBus();//function to find bus again if removed in case of gameover and adpopup
		}

	}

	void SearchBus(){

		Bus = GameObject.FindGameObjectWithTag("Bus");
	}

	void LocateBusOnMap(){
		BusIndicator_local_XPos = Bus.transform.position.x/100;//horizantal bus position to be reflected in indicator
		BusIndicator_local_YPos = Bus.transform.position.z/100;//vertical bus position to be reflected in indicator
		BusIndicator.localPosition = new Vector3(BusIndicator_local_XPos,BusIndicator_local_YPos,0);//changing position of indicator
		BusIndicator.transform.localEulerAngles = new Vector3(0,0,-Bus.transform.eulerAngles.y);//changing rotation of indicator
		camera_Map.transform.position = new Vector3(BusIndicator.position.x,BusIndicator.position.y,camera_Map.transform.position.z);//changing position of camera on the map as the bus move
		camera_Map.transform.localEulerAngles = new Vector3(0,0,BusIndicator.transform.eulerAngles.z);//changing rotation of camera
	}
}
