/*
 * Couples one axle's left and right wheels. Each physics step it measures each suspension's
 * extension, from 0 when compressed to 1 when fully extended or off the ground, then pushes the
 * two wheel positions in opposite directions by antiRoll times the difference.
 */
using UnityEngine;

[System.Serializable]
public class AntiRoll : MonoBehaviour
{
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	public float antiRoll = 5000.0f;

	public virtual void FixedUpdate()
	{
		WheelHit hit = new WheelHit();
		float travelL = 1.0f;
		float travelR = 1.0f;

		bool groundedL = WheelL.GetGroundHit(out hit);
		if (groundedL)
			travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;

		bool groundedR = WheelR.GetGroundHit(out hit);
		if (groundedR)
			travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;

		// With travel 0.3 on the left, 0.7 on the right and antiRoll 5000, this gives -2000: the
		// left wheel is pushed up by 2000, the right is pushed down, and only grounded wheels
		// receive force.
		var antiRollForce = (travelL - travelR) * antiRoll;

		if (groundedL) GetComponent<Rigidbody>().AddForceAtPosition(WheelL.transform.up * -antiRollForce, WheelL.transform.position);
		if (groundedR) GetComponent<Rigidbody>().AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);
	}
}
