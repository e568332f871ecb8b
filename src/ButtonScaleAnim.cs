/*
 * Makes a button pulse in LateUpdate by shrinking its x and y scale 0.001 per frame down to 0.95,
 * then growing it back up to 1.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScaleAnim : MonoBehaviour 
{
	bool isScalingUp;

	public Transform thisTransform;
		
	float rate = 0.1f;
	float midScale = 0.1f;
	float ratio = 0.5f; 
	float deltaTime;

	float maxScale = 1.0f;
	float minScale = 0.95f;

	public Text counterText;

	float timeLeft = 5.0f; 

	bool saveNowCancel;

	Vector3 scale;

	void Start () 
	{
		// Falls back to this object's own transform when none is assigned.
		if(thisTransform == null)
		{
			thisTransform = transform;
		}

		isScalingUp = false;
		deltaTime = Time.deltaTime;
		saveNowCancel = false;
	}

	void Update()
	{
		
	}
	
	void LateUpdate ()
	{
		float  scale = midScale * Mathf.Pow(ratio, Mathf.Sin(Time.time * rate));

		if(!isScalingUp)
		{
			// Steps are per frame, not per second: a full swing from 1.05 to 0.95 takes 100
			// frames, so the pulse speed follows the frame rate.
			transform.localScale -= new Vector3(0.001f, 0.001f, 0f);

			if(transform.localScale.x <= minScale)
			{
				isScalingUp = true;
				

			}
		}
		else
		{
				transform.localScale += new Vector3(0.001f, 0.001f, 0f);

				if(transform.localScale.x >= 1.05f)
				{
					isScalingUp = false;

				}
		}
	}

		

	void PingPong()
	{
		thisTransform.localScale = Mathf.PingPong(Time.time * rate, ratio) * Vector3.one;
	}
}
