/*
 * Spawns the selected bus prefab when the scene starts. Without the "LevelIndexerCheckPoint"
 * preference it uses the current level's start pose; otherwise it uses the checkpoint's saved
 * pose. It then points the camera's SmoothFollow at the bus's first child and uses that child's
 * BusMovement.BusIndex to pick the wheel, brake and gas control sprites.
 */
using UnityEngine;

public class BusDataBase : MonoBehaviour 
{
	public Transform[] Buses;
		
	Transform Clone;
	
	public Vector3[] startVector_Position;
	public Vector3[] startVector_Rotation;
	
	public Transform camera;
	SmoothFollow smoothFollow;
	
	public GameObject Wheels;
	public GameObject BrakePad;
	public GameObject GasPad;
	
	int currentBusIndex;
	
	public Sprite[] wheel_Sprite;
	public Sprite[] brakePad_Sprite;
	public Sprite[] gasPad_Sprite;
	
	void Start () 
	{
		if(!PlayerPrefs.HasKey("LevelIndexerCheckPoint"))
		{
			Clone = Instantiate(Buses[BusSelection.BusIndex],
            startVector_Position[LevelSelection.levelIndex],
            Quaternion.identity) as Transform;
        	Clone.transform.eulerAngles = startVector_Rotation[LevelSelection.levelIndex];
		}
		else
		{
			Clone = Instantiate(Buses[BusSelection.BusIndex],
			CheckPoints.CheckpointPosition,
			Quaternion.identity) as Transform;
			Clone.transform.eulerAngles = CheckPoints.CheckpointRotation;
		}
		
		// The three sprite arrays in AssignComponent are indexed by this value, so each needs an
		// entry for every bus index.
		currentBusIndex = Clone.GetChild(0).gameObject.GetComponent<BusMovement>().BusIndex;
		
		smoothFollow = camera.GetComponent<SmoothFollow>();
		smoothFollow.target = Clone.GetChild(0);
		
		AssignComponent();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void AssignComponent()
	{
		Wheels.GetComponent<SpriteRenderer>().sprite = wheel_Sprite[currentBusIndex];
		BrakePad.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite[currentBusIndex];
		GasPad.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[currentBusIndex];
	}
}
