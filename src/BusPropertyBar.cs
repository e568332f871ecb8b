using UnityEngine;
using UnityEngine.UI;
public class BusPropertyBar : MonoBehaviour {
	private GameObject Speed_Bar;
	private GameObject Acceleration_Bar;
	private GameObject Handling_Bar;


	public float[] Speed; // Speed of all bus will be stored in this array
	public float[] Acceleration; // Acceleration of all bus will be stored in this array
	public float[] Handling; // Handling of all bus will be stored in this array
	private float maxSpeed_BarValue = 150f;
	private float maxAcceleration_BarValue = 500f;
	private float maxHandling_BarValue = 700f;

	void Start () {
		// Initializing objects
		Speed_Bar = transform.GetChild(0).gameObject;
		Acceleration_Bar = transform.GetChild(1).gameObject;
		Handling_Bar = transform.GetChild(2).gameObject;

	}

	void CalculateBarValue(){


	}


	// Update is called once per frame
	void Update () {

		// Slide between current fill amount of proprty bar to currently selected bus property
		Speed_Bar.GetComponent<Image>().fillAmount = Mathf.Lerp(Speed_Bar.GetComponent<Image>().fillAmount,Speed[BusSelection.BusIndex]/maxSpeed_BarValue,.15f);
		Acceleration_Bar.GetComponent<Image>().fillAmount = Mathf.Lerp(Acceleration_Bar.GetComponent<Image>().fillAmount,Acceleration[BusSelection.BusIndex]/maxAcceleration_BarValue,.15f);
		Handling_Bar.GetComponent<Image>().fillAmount = Mathf.Lerp(Handling_Bar.GetComponent<Image>().fillAmount,Handling[BusSelection.BusIndex]/maxHandling_BarValue,.15f);
	}
}
