using UnityEngine;

public class AspectRatio_Map : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Camera>().aspect = 1f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
