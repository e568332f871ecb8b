/*
 * Turns touch input on an on-screen dashboard into driving state. Each frame Update raycasts every
 * touch against tagged colliders (gas, brake, wheel, reverse lever) and writes BusMovement's
 * static accelerate and braked flags, the static TotalWheelRotated steering angle and the static
 * reverseOn gear flag. Steering is tracked frame by frame from the change in the finger's angle
 * around the wheel centre, and the wheel eases back to zero whenever resetHandle is set. The
 * reverse lever follows the finger that grabbed it and snaps to drive or reverse on release, while
 * a separate tagged 3D wheel is turned by coroutines guarded by isSteering.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ControlScript : MonoBehaviour {

    GameObject Bus;
    bool BusDetected;

	/// <summary>
	/// Signed steering angle in degrees, held near -540 to 540 by RotateWheel and eased back to 0
	/// by ResetHandle; being public static, it can be read without an instance.
	/// </summary>
	public static float TotalWheelRotated = 0;

    public Camera camera;
    public int TouchCount;
    Touch[] myTouch;
    Touch gearTouch;
    Transform Wheel;
    Transform reverseButton;
    Transform reverseBlink;

    Vector3 wheelCentre;
    public Vector3 wheelInitialTouchPoint;
    Vector3 InitialVector;

    public Vector3 wheelCurrentTouchPoint;
    Vector3 CurrentVector;
    public float deltaAngle;

    public Vector3 CrossVector;

    /// <summary>
    /// True while no finger is steering; ResetHandle then eases the wheel back to centre each
    /// frame.
    /// </summary>
    public bool resetHandle;
    public Sprite[] reverseButtonSprite;
    public Sprite[] driveButtonSprite;

    public bool CanShiftGear;
    /// <summary>
    /// True when the lever rests in the lower half of its track; only GearShiftEnd sets it.
    /// </summary>
    public static bool reverseOn;
    /// <summary>
    /// Set once the gas pad is touched; until then, lifting all fingers leaves BusMovement.braked
    /// unchanged.
    /// </summary>
    public static bool FirstTouchDetected = false;

    public Sprite[] brakePad_Sprite;

    public Sprite[] gasPad_Sprite;

    public Sprite[] brakePad_Sprite_Down;
    public Sprite[] gasPad_Sprite_Down;

    Transform gasPad;
    Transform brakePad;

    /// <summary>
    /// Finger that grabbed the reverse lever; GearDetection moves the lever only for touches with
    /// this id.
    /// </summary>
    int reverseButton_FingerID;

    GameObject steeringWheel;
    /// <summary>
    /// True while a steering coroutine runs, so RotateWheel and ResetHandle do not start another
    /// one every frame.
    /// </summary>
    bool isSteering;
	
	// Use this for initialization
	void Start () {
        DetectBus();
		// Child order is fixed: 0 gas pad, 1 brake pad, 2 wheel sprite, and child 0 of child 3 is
		// the reverse lever.
		Wheel = transform.GetChild(2);
		wheelCentre = Wheel.position;
		reverseButton = transform.GetChild(3).GetChild(0);
		reverseBlink = reverseButton.transform.GetChild(0);

        reverseOn = false;
        FirstTouchDetected = false;

        // The lever starts at the top of its track, local y 1.22, which GearShiftEnd reads as
        // drive.
        reverseButton.localPosition = new Vector3(reverseButton.localPosition.x, 1.22f, reverseButton.localPosition.z);

        gasPad = transform.GetChild(0);
        brakePad = transform.GetChild(1);

        isSteering = false;
	}

    // Update is called once per frame
    void Update() {

        // The 3D wheel is found by tag when first missing and its rotation zeroed; the lookup
        // repeats while it stays missing.
        if (steeringWheel == null)
        {
            steeringWheel = GameObject.FindGameObjectWithTag("SteeringWheel");
            steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        // Keeps retrying until an object tagged Bus exists, since ShowGear and DisableGear read
        // its rigidbody.
        if (!BusDetected)
        {
            DetectBus();
        }

        // While paused or while the health popup is up, no input is read, so the driving flags
        // keep their last values.
        if (!PauseMenuUI.pause && !UI_Script.increaseHealthShow)
        {
            touchDetection();
            ResetHandle();
            ShowGear();
        }
	}

    //SteeringWheel RESET ROTATION
    void ResetHandle()
    {
        if (resetHandle)
        {
            // Moves 10% of the way to zero per frame, for example 300 → 270 → 243, and the
            // sprite's z angle is set straight from the total.
            TotalWheelRotated = Mathf.Lerp(TotalWheelRotated, 0, 0.1f);
            Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, TotalWheelRotated);

            if (!isSteering)
            {
                StopAllCoroutines();
                StartCoroutine(ResetSteeringWheel());
            }
        }
    }

    //DETECT ALL TOUCH INPUTS
    void touchDetection()
    {
        if (Input.touchCount > 0)
        {
            TouchCount = Input.touchCount;
            myTouch = Input.touches;
            // Every touch goes to both handlers: ControlDetection needs a hit on a control but
            // GearDetection does not, so the lever keeps following its finger off the button.
            for (int i = 0; i < TouchCount; i++) {
                ControlDetection(myTouch[i]);
                GearDetection(myTouch[i]);
            }
        }
        else {      //ALL TOUCH PHASE OVER
            // With no fingers down, the gas is released, the wheel recentres and the lever snaps
            // toward whichever half it rests in.
            TouchCount = 0;
            BusMovement.accelerate = false;
            if (FirstTouchDetected)
            {
                BusMovement.braked = false;
            }
            resetHandle = true;

            CanShiftGear = false;
            GearShiftEnd();

            //SPRITE CHANGE
            gasPad.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[BusSelection.BusIndex];
            brakePad.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite[BusSelection.BusIndex];
        }
    }

    //RAYTRACE CONTROLS
    void ControlDetection(Touch myTouch)
    {
        // No control reacts after game over or level completion.
        if (!GameOver.gameOver && !LevelComplete.levelCompleted)
        {
            Ray ray = camera.ScreenPointToRay(myTouch.position);
            RaycastHit hit;
            // Only the first collider hit counts and its tag picks the handler; a hit on DeadEnd
            // only starts recentring.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.gameObject.tag == "GasPad")
                {
                    GasPad(myTouch, hit);
                }
                else if (hit.collider.gameObject.tag == "BrakePad")
                {
                    BrakePad(myTouch, hit);
                }
                else if (hit.collider.gameObject.tag == "Wheel")
                {
                    WheelControl(myTouch);
                }
                else if (hit.collider.gameObject.tag == "ReverseButton")
                {
                    ReverseButton(myTouch);
                }
                else if (hit.collider.gameObject.tag == "DeadEnd")
                {
                    resetHandle = true;
                }
            }
        }

    }

    //STEERING WHEEL FORCE CALCULATION
    void WheelControl(Touch myTouch)
    {
        if (myTouch.phase == TouchPhase.Began)
        {
            resetHandle = false;
            // The touch is projected to world space and flattened onto the wheel's plane so the
            // direction from the centre is two-dimensional.
            wheelInitialTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
            wheelInitialTouchPoint = new Vector3(wheelInitialTouchPoint.x, wheelInitialTouchPoint.y, wheelCentre.z);
            InitialVector = (wheelInitialTouchPoint - wheelCentre).normalized;
        }
        else if (myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
        {
            resetHandle = false;
            wheelCurrentTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
            wheelCurrentTouchPoint = new Vector3(wheelCurrentTouchPoint.x, wheelCurrentTouchPoint.y, wheelCentre.z);
            CurrentVector = (wheelCurrentTouchPoint - wheelCentre).normalized;

            // Vector3.Angle is unsigned (0 to 180), so the turn direction comes from the sign of
            // the cross product's z. For example, InitialVector (1,0,0) and CurrentVector (0,1,0)
            // give deltaAngle 90 and CrossVector.z 1, so the total grows by 90.
            CrossVector = Vector3.Cross(InitialVector, CurrentVector);
            deltaAngle = Vector3.Angle(InitialVector, CurrentVector);

            // The reference vector becomes the current one, so each frame's deltaAngle is only the
            // turn since the previous frame, not since the touch began.
            wheelInitialTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
            wheelInitialTouchPoint = new Vector3(wheelInitialTouchPoint.x, wheelInitialTouchPoint.y, wheelCentre.z);
            InitialVector = (wheelInitialTouchPoint - wheelCentre).normalized;

            RotateWheel();
        }
        else if (myTouch.phase == TouchPhase.Ended)
        {
            // Lifting the finger from the wheel starts recentring.
            resetHandle = true;
        }
    }

    //ROTATE STEERING WHEEL
    void RotateWheel()
    {
        // Past -540 the sprite stops turning and the total is reset to -540 before subtracting, so
        // it stays within one frame's delta beyond the limit: -530 with delta 15 turns the sprite
        // and gives -545, and the next frame gives -540 then -555 without turning.
        if (CrossVector.z < 0 && !resetHandle)
        {
            if (TotalWheelRotated > -540)
            {
                Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, Wheel.eulerAngles.z - deltaAngle);
            }
            else
            {
                TotalWheelRotated = -540;
            }

            TotalWheelRotated -= deltaAngle;

            #region STEERING WHEEL ROTATION
            // Starts the 3D wheel's left turn only when no steering coroutine is running.
            if (!isSteering)
            {
                StopAllCoroutines();
                StartCoroutine(RotateLeftSteeringWheel());
            }
            #endregion

        }
        else if (CrossVector.z >= 0 && !resetHandle)
        {
            if (TotalWheelRotated < 540)
            {
                Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, Wheel.eulerAngles.z + deltaAngle);
            }
            else
            {
                TotalWheelRotated = 540;
            }

            TotalWheelRotated += deltaAngle;

            #region STEERING WHEEL ROTATION
            if (!isSteering)
            {
                StopAllCoroutines();
                StartCoroutine(RotateRightSteeringWheel());
            }
            #endregion
        }
    }

    // END STEERING WHEEL

    void GasPad(Touch myTouch, RaycastHit hit)
    {
        // Began, Moved and Stationary all hold the gas and clear the brake; the pressed sprite is
        // picked per bus by BusSelection.BusIndex.
        if (myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary || myTouch.phase == TouchPhase.Began)
        {
            BusMovement.accelerate = true;
            FirstTouchDetected = true;
            BusMovement.braked = false;

            //SPRITE CHANGE
            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite_Down[BusSelection.BusIndex];
        }
        else if (myTouch.phase == TouchPhase.Ended)
        {
            BusMovement.accelerate = false;

            //SPRITE CHANGE
            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[BusSelection.BusIndex];
        }
    }

    void BrakePad(Touch myTouch, RaycastHit hit)
    {
        // Unlike the gas pad, Began does not brake, so braking starts from the touch's next frame.
        if (myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
        {
            BusMovement.braked = true;

            //SPRITE CHANGE
            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite_Down[BusSelection.BusIndex];
        }
        else if (myTouch.phase == TouchPhase.Ended) {

            //SPRITE CHANGE
            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite[BusSelection.BusIndex];
            BusMovement.braked = false;
        }
    }

    void ReverseButton(Touch myTouch)
    {
        // Only a touch that begins on the lever grabs it; sliding onto it later does nothing.
        if (myTouch.phase == TouchPhase.Began)
        {
            CanShiftGear = true;
            reverseButton_FingerID = myTouch.fingerId;
        }
    }

    void GearDetection(Touch myTouch)
    {
        // The lever's world y follows the finger while its x and z stay put.
        if (CanShiftGear && myTouch.fingerId == reverseButton_FingerID)
        {
            Vector3 gearPosition = camera.ScreenToWorldPoint(myTouch.position);
            gearPosition = new Vector3(gearPosition.x, gearPosition.y, reverseButton.position.z);
            reverseButton.position = new Vector3(reverseButton.position.x, gearPosition.y, reverseButton.position.z);
        }
        else if (!CanShiftGear) {
            GearShiftEnd();
        }

        // The clamp in local space keeps the lever on its track, -1.22 to 1.22, however far the
        // finger travels.
        reverseButton.localPosition = new Vector3(reverseButton.localPosition.x, Mathf.Clamp(reverseButton.localPosition.y, -1.22f, 1.22f), reverseButton.localPosition.z);

        // Releasing the grabbing finger frees the lever, and later frames snap it into place.
        if (myTouch.fingerId == reverseButton_FingerID && myTouch.phase == TouchPhase.Ended)
        {
            CanShiftGear = false;
        }
    }

    void GearShiftEnd()
    {
        // Local y above 0 means drive, and 0 or below means reverse. Each call covers 30% of the
        // remaining gap, e.g. y 0.4 → 0.4 + 0.3 × 0.82 ≈ 0.65, so the lever glides over several
        // frames.
        if (reverseButton.localPosition.y > 0)
        {
            reverseOn = false;
            Vector3 dPos = new Vector3(reverseButton.localPosition.x, 1.22f, reverseButton.localPosition.z);
            reverseButton.localPosition = Vector3.Lerp(reverseButton.localPosition, dPos, 0.3f);
        }
        else {      //REVERSE
            reverseOn = true;
            Vector3 dPos = new Vector3(reverseButton.localPosition.x, -1.22f, reverseButton.localPosition.z);
            reverseButton.localPosition = Vector3.Lerp(reverseButton.localPosition, dPos, 0.3f);
        }
    }

    void ShowGear()
    {
        bool isGearEnabled = false;
        // Below 0.5 speed the gear panel is shown and every pending hide is cancelled; at or above
        // it, each frame schedules another DisableGear call 3 s later.
        if (BusDetected)
        {
            if (Bus.rigidbody.velocity.magnitude < 0.5f)
            {
                reverseButton.parent.gameObject.SetActive(true);
                isGearEnabled = true;
                CancelInvoke("DisableGear");
            }
            else if (Bus.rigidbody.velocity.magnitude >= 0.5f && !isGearEnabled)
            {
                isGearEnabled = false;
                Invoke("DisableGear", 3);
            }
        }
    }

    void DetectBus()
    {
        try
        {
            Bus = GameObject.FindGameObjectWithTag("Bus");
            // If no Bus object is found, reading its name throws, the catch prints the flag and
            // BusDetected stays false, so Update tries again next frame.
            if (!Bus.name.Equals(null))
            {
                BusDetected = true;
            }
        }
        catch (System.Exception)
        {
            print(BusDetected);
        }
    }

    void DisableGear()
    {
        // Speed is checked again when the call fires, so a bus that stopped during the 3 s keeps
        // its panel.
        if (Bus.rigidbody.velocity.magnitude >= 0.5f)
        {
            reverseButton.parent.gameObject.SetActive(false);
        }
    }

    IEnumerator ResetSteeringWheel()
    {
        // isSteering is set before the wait, so RotateWheel and ResetHandle skip starting another
        // coroutine meanwhile.
        isSteering = true;
        yield return new WaitForSeconds(0.01f);
        float time = 30;

        float elapsedTime = 0;
        Vector3 startingPosition = steeringWheel.transform.localPosition;
        Quaternion startingRotation = steeringWheel.transform.localRotation;

        // The 3D wheel is set 20% of the way from its starting rotation toward zero rotation; the
        // loop repeats that same assignment until elapsedTime reaches 30.
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        while (elapsedTime < time)
        {
            elapsedTime += Time.smoothDeltaTime;
            steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
        }

        isSteering = false;
    }

    IEnumerator RotateLeftSteeringWheel()
    {
        isSteering = true;
        yield return new WaitForSeconds(0.01f);
        float time = 30;

        float elapsedTime = 0;
        Vector3 startingPosition = steeringWheel.transform.localPosition;
        Quaternion startingRotation = steeringWheel.transform.localRotation;

        // Left turns aim at yaw 25; otherwise this matches ResetSteeringWheel.
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 25, 0));

        while (elapsedTime < time)
        {
            elapsedTime += Time.smoothDeltaTime;
            steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
        }

        isSteering = false;
    }

    IEnumerator RotateRightSteeringWheel()
    {
        isSteering = true;
        yield return new WaitForSeconds(0.01f);
        float time = 30;

        float elapsedTime = 0;
        Vector3 startingPosition = steeringWheel.transform.localPosition;
        Quaternion startingRotation = steeringWheel.transform.localRotation;

        // Right turns aim at yaw -25, the mirror of the left turn.
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0, -25, 0));

        while (elapsedTime < time)
        {
            elapsedTime += Time.smoothDeltaTime;
            steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
        }

        isSteering = false;
    }
}
