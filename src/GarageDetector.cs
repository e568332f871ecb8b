/*
 * Counts overlapping Garrage-tagged colliders in a static shared by every instance, and each frame
 * sets enableRepair only while that count is exactly 2.
 */
using UnityEngine;

public class GarageDetector : MonoBehaviour {

	public static int ColliderValue = 0;
	public static bool enableRepair;

	// Use this for initialization
	void Start () {

		enableRepair = false;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(ColliderValue == 2)
		{
			enableRepair = true;
		}
		else
		{
			enableRepair = false;
		}

	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "Garrage")
		{
			ColliderValue++;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag == "Garrage")
		{
			ColliderValue--;
		}
	}

}
