/*
 * Pulses this object's scale between 0.65 and 0.75 in steps of 0.005 per physics step, 20 steps
 * each way, until the camera tutorial flag reads "YES", after which the scale stays wherever it
 * stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraButtonHighlight : MonoBehaviour 
{
	bool isScalingUp;

	public Transform thisTransform;

	float maxScale = 1.0f;
	float minScale = 0.95f;

	// Use this for initialization
	void Start () 
	{

	}
	
	void FixedUpdate () 
	{
		if(MountainRideMemoryHandler.GetCameraTutorialShown() != "YES")
		{
			if(!isScalingUp)
			{
				transform.localScale -= new Vector3(0.005f, 0.005f, 0f);

				if(transform.localScale.x <= 0.65f)
				{
					isScalingUp = true;
				}
			}
			else
			{
				transform.localScale += new Vector3(0.005f, 0.005f, 0f);		
		
				if(transform.localScale.x >= 0.75f)
				{
					isScalingUp = false;
				}		
			}
		}		  
	}
}
