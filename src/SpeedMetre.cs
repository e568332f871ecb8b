/*
 * Drives a semicircular speed gauge each frame from the absolute value of BusMovement.CarSpeed.
 * The needle rotates up to 180 degrees at a speed of 150, the sibling bar fills in step with it,
 * and a label shows the speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedMetre : MonoBehaviour {

    private float currentAngle;
    private GameObject SpeedBar;
    public Text speedText;

    private float carMaxSpeed = 150f;
	// Use this for initialization
	void Start () {

        SpeedBar = transform.parent.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        
        // At a speed of 75 the needle turns 75 * 1.2 = 90 degrees and the bar fills to 0.5.
        currentAngle = Mathf.Abs(BusMovement.CarSpeed) * (180f / carMaxSpeed);
        transform.eulerAngles = new Vector3 (transform.eulerAngles.x ,transform.eulerAngles.y,-currentAngle);

        float carSpeed = Mathf.Abs(BusMovement.CarSpeed);
        if (carSpeed < 10)
        {
            speedText.text = "0" + carSpeed + " 公里/小时";
        }
        else
        {
            speedText.text =  carSpeed + " 公里/小时";
        }

        SpeedBar.GetComponent<Image>().fillAmount = (currentAngle / 180f);
	}
}
