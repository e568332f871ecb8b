/*
 * Each frame copies BusMovement.CarSpeed, unformatted and signed, into this object's Text
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speed : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        GetComponent<Text>().text = BusMovement.CarSpeed.ToString();
	}
}
