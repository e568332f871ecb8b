/*
 * Pulses this object's scale between 0.65 and 0.75, 0.005 per physics step, while the headlight
 * tutorial has not been marked "YES" and WeatherManager.timeNow is 17 or later.
 */
using UnityEngine;

public class LightButtonHighlight : MonoBehaviour {
	bool isScalingUp;
	public Transform thisTransform;
	float maxScale;
	float minScale;
	// Use this for initialization
	void Start () {
		maxScale = 1f;
		minScale = 0.95f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		#region LIGHTS BUTTON HIGHLIGHT
		if(MountainRideMemoryHandler.GetHeadlightTutorialShown()!="YES" && WeatherManager.timeNow >= 17){
			if(!isScalingUp)
			{
				transform.localScale -= new Vector3(0.005f, 0.005f, 0);
				if(transform.localScale.x <= 0.65f){
					isScalingUp = true;
				}
			}
			else
			{
				transform.localScale += new Vector3(0.005f, 0.005f, 0);
				if(transform.localScale.x >= 0.75f){
					isScalingUp = false;
				}
			}
		}
		#endregion
	}
}
