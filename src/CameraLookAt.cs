/*
 * Orbits and zooms a showroom camera with touch input and resets it when the selected bus changes.
 * One finger turns the parent's yaw and moves the camera's height within 2 units of its start; two
 * fingers pinch the field of view between 30 and 60. LateUpdate compares its cached index with
 * BusSelection.BusIndex and calls resetCamera on a change.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
	Transform cameraParent;
	Camera camera;

	public Transform target;
	public int TouchCount;
	Touch[] myTouch;
	public float deltaChange_X;
	public float deltaChange_Y;
	public float Theta_X;

	public float height_Y;
	float maxHeight_Y;
	float minHeight_Y;

	float radius;
	int BusIndex;
	float DefaultHeight;

	public float Initial_VectorMagnitude;
	public float Current_VectorMagnitude;
	public float deltaChange_Magnitude;

	float fieldOfView;
	float maxFieldOfView = 60.0f;
	float minFieldOfView = 30.0f;

	Vector3[] InitialScrollVector = new Vector3[2];
	Vector3[] CurrentScrollVector = new Vector3[2];

	Vector3 resetPosition = new Vector3 (-5.18f, 1.04f, 10.14f);
	Vector3 resetRotation = new Vector3 (0f, 178.93f, 0f);

	// Use this for initialization
	void Start ()
	{
		cameraParent = transform.parent;
		camera = GetComponent<Camera> ();

		height_Y = transform.position.y;
		DefaultHeight = height_Y;
		maxHeight_Y = height_Y + 2.0f;
		minHeight_Y = height_Y - 2.0f;

		fieldOfView = camera.fieldOfView;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Input is ignored while SliderScript.dontMoveCamera is set; unless one finger drags,
		// the horizontal delta is zeroed so the parent stops turning.
		if (Input.touchCount > 0 && !SliderScript.dontMoveCamera) {
			TouchCount = Input.touchCount;
			myTouch = Input.touches;
			deltaChange_X = 0;


			if (TouchCount == 1) {

				for (int i = 0; i < TouchCount; i++) {
					tapDetection (myTouch [i]);
					}
				} 
			else if (TouchCount == 2) {
				
				for (int i = 0; i < TouchCount; i++) {	

					if (myTouch [i].phase == TouchPhase.Began) {
						// Fingers are projected 12 units in front of the camera so their
						// separation is measured in world units, giving the baseline the pinch is
						// compared against.
						InitialScrollVector [i] = camera.ScreenToWorldPoint (new Vector3 (myTouch [i].position.x, myTouch [i].position.y, 12f));
						CurrentScrollVector [i] = InitialScrollVector [i];

						Initial_VectorMagnitude = (InitialScrollVector [0] - InitialScrollVector [1]).magnitude;
						Current_VectorMagnitude = Initial_VectorMagnitude;
						
					} 
					else if (myTouch [i].phase == TouchPhase.Moved && myTouch [i].fingerId == 1) {
						
						CurrentScrollVector [i] = camera.ScreenToWorldPoint (new Vector3 (myTouch [i].position.x, myTouch [i].position.y, 12f));
						
						Current_VectorMagnitude = (CurrentScrollVector [0] - CurrentScrollVector [1]).magnitude;
						
						deltaChange_Magnitude = Current_VectorMagnitude - Initial_VectorMagnitude;

						// Only a move of the finger with fingerId 1 applies zoom; spreading the
						// fingers lowers the field of view, so a 0.5 unit increase takes 60 down
						// to 55.
						fieldOfView -= deltaChange_Magnitude * 10f;

						fieldOfView = Mathf.Clamp(fieldOfView, minFieldOfView, maxFieldOfView);
						
						camera.fieldOfView = fieldOfView;
						
						//updating vector
						// The baseline is reset after each applied change, so each move adds only
						// the change since the previous one.
						InitialScrollVector [i] = camera.ScreenToWorldPoint (new Vector3 (myTouch [i].position.x, myTouch [i].position.y, 12f));
						CurrentScrollVector [i] = InitialScrollVector [i];
						
						Initial_VectorMagnitude = (InitialScrollVector [0] - InitialScrollVector [1]).magnitude;
						Current_VectorMagnitude = Initial_VectorMagnitude;
					}

				}
			}
		} else {
			TouchCount = 0;
			deltaChange_X = 0;
			deltaChange_Y = 0;
		}
		
		CameraPosition ();
		transform.LookAt (target);
	}

	void tapDetection (Touch myTouch)
	{
		MoveHorizontal (myTouch);
		MoveVertical (myTouch);
	}

	void MoveHorizontal (Touch myTouch)
	{

		// A 25 pixel drag to the right gives deltaChange_X = 5, which CameraPosition adds to the
		// parent's yaw in degrees that frame.
		deltaChange_X = myTouch.deltaPosition.x / 5.0f;
		
		Theta_X = deltaChange_X + Theta_X;


	}

	void MoveVertical (Touch myTouch)
	{
		
		// Dragging up lowers the camera: from the starting height, 40 pixels up subtracts 2 and
		// reaches the lower limit.
		deltaChange_Y = myTouch.deltaPosition.y / 20.0f;

		height_Y = height_Y - deltaChange_Y;

		height_Y = Mathf.Clamp (height_Y, minHeight_Y, maxHeight_Y);

		transform.position = new Vector3 (transform.position.x, height_Y, transform.position.z);

	}

	void CameraPosition ()
	{
		cameraParent.eulerAngles = new Vector3 (cameraParent.eulerAngles.x, 
		                                        cameraParent.eulerAngles.y + deltaChange_X, 
		                                        cameraParent.eulerAngles.z);

	}

	void LateUpdate()
	{
		if (BusIndex != BusSelection.BusIndex) {
			resetCamera ();
		}

		BusIndex = BusSelection.BusIndex;

	}

	/// <summary>
	/// Restores the fixed local position, parent rotation, a 60 degree field of view and the
	/// default height, and clears the drag deltas so the parent stops turning.
	/// </summary>
	void resetCamera()
	{
		transform.localPosition = resetPosition;
		cameraParent.eulerAngles = resetRotation;
		camera.fieldOfView = 60;
		fieldOfView = 60;
		deltaChange_X = 0;
		deltaChange_Y = 0;
		height_Y = DefaultHeight;
	}

}
