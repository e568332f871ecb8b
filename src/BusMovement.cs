/*
 * Drives one bus through four WheelColliders. FixedUpdate reads speed from the rear-left wheel,
 * applies rear motor torque from the gear ratio and a smoothed gas pressure, and steers the front
 * wheels. It then places the wheel meshes, applies front brakes, picks the gear and retunes the
 * suspension, in that order. Update spins the wheel meshes, switches engine clips, toggles weather
 * effects and writes GameOver.gameOver. CarSpeed, braked and accelerate are static, so any script
 * can reach them without a reference.
 */
using UnityEngine;
 
public class BusMovement : MonoBehaviour 
{
    public Transform WheelFL_Trans;
    public Transform WheelFR_Trans;
    public Transform WheelRL_Trans;
    public Transform WheelRR_Trans;

    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public WheelCollider WheelRL;
    public WheelCollider WheelRR;

    public Transform CentreOfMass; 
    /// <summary>
    /// Computed in VehicleMotion and rounded; shared by every instance, and negative while the
    /// rear-left wheel spins backwards.
    /// </summary>
    public static float CarSpeed;

    //Steering Angle;
    float lowestSpeedSteerAngle, hightSpeedSteerAngle;

    //Braking
    public static bool braked=true;
    public float maxSpeed = 50;
    public float maxReverseSpeed = 30;
    public float maxTorque = 200;

    public float maxSteerAngle = 20;
    public float maxBrakeTorque = 10;
    public float maxHandBrakeTorque = 100; 

    //Engine
    public static bool accelerate;
	
    /// <summary>
    /// Forward ratios, lowest gear first; gearMaxSpeed and maxGasPressure are sized for four
    /// entries, matching this array.
    /// </summary>
    public float[] gearRatio = 
    {
        2.5f,1.5f,1.25f,0.8f
    };

    float reverseGearRatio = 4;
    public float maxRPM = 550;
	
	public float gasPressure = 0.2f;
	float brakePressure = 2;
	public float maxbrakePressure = 2;
	
	float[] maxGasPressure = { 0.6f, 0.8f, 0.9f, 0.95f };
	float minGasPressure = 0.2f;
	float[] gearMaxSpeed = new float[4];
	
	WheelHit hit;
	
    public int gearIndex;
    public int prevGearIndex;

    public float maxEnginePitch = 1.7f;
    public float minEnginePitch;
    float currentEnginePitch;

    //Turning
    public float powerSteerAngle = 540;
	
	//publics used for Damage Initialization
    public float amount_ofDamage_1Tyre = 20;
    public float amount_ofDamage_4Tyre = 15;
    public float totalDamage_Allowed = 1000;
	
	public int OffTyre_Count;
    public float amount_OfDamage_OnCollision = 20;
	
	public float amountOfDamage_Allowed;
	
	public int BusIndex;
	
	public int BusDamage_Cost;

	bool firstTouchDetected;
	
	OneShotAudioPlay OneShotPlay_Script;
	
	float currentPitch, prevCarSpeed;
	
	//Bus sound GameObjects
	bool busEngine_Flag = true, busEngine_reverse_Flag = true, busEngineFaulty_Flag = true;
	public AudioClip busEngine;
	public AudioClip busEngine_reverse;
	public AudioClip busEngineFaulty;
	

	
	//Weather Condition Objects---
	public GameObject snowObject;
		public GameObject rainObject;
	//----------------------------
	//---------------------------------------------------------------------------------VALUE INITIALIZATION
    public void Start()
    {
        // Gear thresholds must exist before EngineSound divides by gearMaxSpeed[2] in the first
        // Update.
        SetValues();
        SetGearsMaxSpeedValue();
        SetCentreOfMass();
		
		// The parent's third child is expected to hold OneShotAudioPlay; game-over and brake
		// sounds go through this reference.
		OneShotPlay_Script = transform.parent.GetChild(2).GetComponent<OneShotAudioPlay>();
		
		amountOfDamage_Allowed = totalDamage_Allowed;
		
		snowObject.SetActive(false);
		rainObject.SetActive(false);
    }

    void SetValues()
    {
        lowestSpeedSteerAngle = maxSteerAngle; 
        hightSpeedSteerAngle = 20; 

        prevGearIndex = gearIndex;

        braked = true;
    } 
    
	//Get the max speed of different gear i.e. the speed at which gear need to be shifted
    void SetGearsMaxSpeedValue()
    {
        for (int i = 0; i < gearRatio.Length; i++)
        {
            float omegaValue = 3.4557521f;

            // With the default maxRPM of 550, the ratios 2.5, 1.5, 1.25 and 0.8 give thresholds of
            // about 45.6, 76.0, 91.2 and 142.6, so each higher gear covers higher speeds.
            gearMaxSpeed[i] = maxRPM / gearRatio[i] * omegaValue * 60 / 1000; //convert kmph
        }
    }
	
	
	//Set Centre Of mass of the vehicle
    void SetCentreOfMass()
    {
        // The marker's local position is rotated by its world Euler angles before becoming the
        // centre of mass; Update repeats this so a moved marker takes effect.
        rigidbody.centerOfMass =

        Quaternion.Euler
        (
            CentreOfMass.eulerAngles.x,
            CentreOfMass.eulerAngles.y,
            CentreOfMass.eulerAngles.z
        )

        *
                
                    CentreOfMass.localPosition;
    }//---------------------------------------------------------------------------------VALUE INITIALIZATION ENDS
 
//---------------------------------------------------------------------------------PERFORM CONSTANT TASK
    void Update()
    {
        WheelsMovement();

        SetCentreOfMass();
		
		EngineSound();
		
		// Game over is only evaluated after a wheel has touched the ground once, so a bus spawned
		// in the air is not judged airborne and stopped.
		if(WheelFL.isGrounded || WheelFR.isGrounded || WheelRL.isGrounded || WheelRR.isGrounded)
		{
			if(!firstTouchDetected)
			{
				firstTouchDetected = true;
			}
		}
		
		if(firstTouchDetected)
		{
			GameOver.gameOver = DetectGameOver();
		}
		
		//Activate Weather Conditions
		if(WeatherManager.isSnowing)
		{
			snowObject.SetActive(true);
		}
		else
		{
			snowObject.SetActive(false);
		}
		
		if(WeatherManager.isRaining)
		{
			rainObject.SetActive(true);
		}
		else
		{
			rainObject.SetActive(false);
		}
    }

    void WheelsMovement()
    {
        // Degrees per frame = rpm / 60 * 360 * deltaTime; at 120 rpm and a 0.02 s frame the mesh
        // turns 2 * 360 * 0.02 = 14.4 degrees.
        WheelFL_Trans.Rotate(WheelFL.rpm / 60*360*Time.deltaTime, 0,0);
        WheelFR_Trans.Rotate(WheelFR.rpm / 60*360*Time.deltaTime, 0,0);
        WheelRL_Trans.Rotate(WheelRL.rpm / 60*360*Time.deltaTime, 0,0);
        WheelRR_Trans.Rotate(WheelRR.rpm / 60*360*Time.deltaTime, 0,0);

        WheelFL_Trans.transform.localEulerAngles = new Vector3
        (
            WheelFL_Trans.localEulerAngles.x,
            WheelFL.steerAngle - WheelFL_Trans.localEulerAngles.z,
            WheelFL_Trans.localEulerAngles.z
        );

        WheelFR_Trans.transform.localEulerAngles = new Vector3
        (
            WheelFR_Trans.localEulerAngles.x,
            WheelFR.steerAngle - WheelFR_Trans.localEulerAngles.z,
            WheelFR_Trans.localEulerAngles.z
        ); 
    }
	
	
	//Control the Engine Sound
	void EngineSound()
	{
		// The three flags make each clip start once when its state is entered instead of
		// restarting every frame, and entering one state re-arms the other two. Forward clips
		// depend on whether currentDamge is at or above 60% of amountOfDamage_Allowed. No clip
		// starts while audio is muted.
		if(!ControlScript.reverseOn && DamageMetre.currentDamge >= amountOfDamage_Allowed*0.6f && busEngine_Flag && !AudioController.audioMute)
		{
			audio.clip = busEngine;
			audio.Play();
			
			busEngine_Flag = false;
			busEngine_reverse_Flag = true;
			busEngineFaulty_Flag = true;
		}
		else if(!ControlScript.reverseOn && DamageMetre.currentDamge < amountOfDamage_Allowed*0.6f && busEngineFaulty_Flag && !AudioController.audioMute)
		{
			audio.clip = busEngineFaulty;
			audio.Play();
			
			busEngine_Flag = true;
			busEngine_reverse_Flag = true;
			busEngineFaulty_Flag = false;
		}
		else if(ControlScript.reverseOn && busEngine_reverse_Flag && !AudioController.audioMute)
		{
			audio.clip = busEngine_reverse;
			audio.Play();
			
			busEngine_Flag = true;
			busEngine_reverse_Flag = false;
			busEngineFaulty_Flag = true;
		}
		
		// Pitch is absolute speed over the third gear's threshold; with defaults that is about
		// 91.2, so a speed of 45 gives a pitch near 0.49.
		gameObject.GetComponent<AudioSource>().pitch = Mathf.Abs(CarSpeed)/gearMaxSpeed[2];
	}
	
	
	//Detect Game Over
	public bool DetectGameOver()
	{
		// && binds tighter than ||, so this holds when all four wheels are airborne and the body
		// moves slower than 1.1, or when currentDamge has reached zero.
		if(!WheelFL.isGrounded && !WheelFR.isGrounded && !WheelRL.isGrounded && !WheelRR.isGrounded
		   && rigidbody.velocity.magnitude < 1.1f || DamageMetre.currentDamge <= 0)
		{
			// Sounds play only while GameOver.gameOver is still false; since Update stores this
			// result there, each plays on the first frame that returns true.
			if(!WheelFL.isGrounded && !WheelFR.isGrounded && !WheelRL.isGrounded && !WheelRR.isGrounded
			   && rigidbody.velocity.magnitude < 1.1f && !GameOver.gameOver)
			{
				OneShotPlay_Script.explosionSound_Func();
			}
			else if(DamageMetre.currentDamge <= 0 && !GameOver.gameOver)
			{
				OneShotPlay_Script.engineBreakDown_Func();
			}
				return true;
		}
			return false;
	}
//---------------------------------------------------------------------------------PERFORM CONSTANT TASK ENDS
 
//---------------------------------------------------------------------------------PERPETUAL ACTION  
    void FixedUpdate()
    {
        // Order matters: HandBrake runs after VehicleMotion and zeroes the rear motor torque while
        // braked, overriding throttle applied this step.
        VehicleMotion();

        WheelPositioning();

        HandBrake();

        GearCalculation();

        TargetPosition();
    }
	
	
	//Main Control of Vehicle
    void VehicleMotion()
    {
        // Speed refreshes only while the rear-left wheel is grounded; in the air the last value
        // stays. Example: radius 0.5 at 100 rpm gives 2 * 3.14 * 0.5 * 100 * 60 / 1000 = 18.84,
        // rounded to 19.
        if (WheelRL.isGrounded)
        {
            CarSpeed = 2*3.14f*WheelRL.radius * WheelRL.rpm * 60 / 1000;
			CarSpeed = Mathf.Round(CarSpeed);
        }
		
        if (CarSpeed < maxSpeed)
        {
			if(accelerate && !ControlScript.reverseOn)
			{
				
	            gasPressure = Mathf.Lerp(gasPressure, maxGasPressure[gearIndex], Time.deltaTime * 3);

	            // In first gear with gas ramped to 0.6, torque is 200 * 2.5 * 0.6 = 300 per rear
	            // wheel at the default maxTorque.
	            WheelRL.motorTorque = maxTorque * gearRatio[gearIndex] * gasPressure;

				WheelRR.motorTorque = maxTorque * gearRatio[gearIndex] * gasPressure;
			}
			else if(accelerate && ControlScript.reverseOn)
			{
				if(Mathf.Abs(CarSpeed) < maxReverseSpeed)
				{
					gasPressure = Mathf.Lerp(gasPressure, 1, Time.deltaTime*3);
		            // With the default maxTorque and gas near 1 this is -200 * 4 * 1 = -800.
		            WheelRL.motorTorque = -maxTorque* reverseGearRatio*gasPressure;
					
					WheelRR.motorTorque = -maxTorque* reverseGearRatio*gasPressure;
				}
			}
            else
            {
                gasPressure = Mathf.Lerp(gasPressure, minGasPressure, Time.deltaTime * 3);

                WheelRL.motorTorque = 0;

                WheelRR.motorTorque = 0;
            }
        }
        else
        {
            WheelRL.motorTorque = 0;

            WheelRR.motorTorque = 0;
        }
		
		/*Steering Part*/
		
		float finalSteerAngle = SteerHandling(); //Control Speed

        // The speed-limited angle is scaled by TotalWheelRotated over powerSteerAngle and negated;
        // an angle of 20 with 270 rotated gives -20 * 270 / 540 = -10 degrees.
        finalSteerAngle = -(finalSteerAngle * ControlScript.TotalWheelRotated) / powerSteerAngle; //Steering input
        
		WheelFL.steerAngle = finalSteerAngle;
        WheelFR.steerAngle = finalSteerAngle;
    }

    float SteerHandling()
    {
        // Mathf.Lerp clamps the factor to 0..1, so reverse speeds get the low-speed angle and
        // speeds above maxSpeed the high-speed one; with the default maxSteerAngle of 20 both ends
        // are equal.
        float speedFactor = CarSpeed / maxSpeed;

        float currentSteerAngle = Mathf.Lerp(lowestSpeedSteerAngle, hightSpeedSteerAngle, speedFactor);

        return currentSteerAngle;
    }

    void WheelPositioning()
    {
        RaycastHit hit;

        Vector3 wheelPosition;
        // Each wheel casts down for radius plus suspension travel; on a hit the mesh sits one
        // radius above the contact point, otherwise it hangs at full extension.
        if (Physics.Raycast(WheelFL.transform.position, -WheelFL.transform.up, out hit, WheelFL.radius + WheelFL.suspensionDistance))
        {
            wheelPosition = hit.point + WheelFL.transform.up * WheelFL.radius;
        }
        else
            wheelPosition =

                    WheelFL.transform.position - WheelFL.transform.up * WheelFL.suspensionDistance;
        
        WheelFL_Trans.position = wheelPosition;
    
	
        //FrontRight
        if (Physics.Raycast(WheelFR.transform.position, -WheelFR.transform.up, out hit, WheelFR.radius + WheelFR.suspensionDistance))
        {
            wheelPosition = hit.point + WheelFR.transform.up * WheelFR.radius;
        }
        else
            wheelPosition =

                    WheelFR.transform.position - WheelFR.transform.up * WheelFR.suspensionDistance;

        WheelFR_Trans.position = wheelPosition;




        //RearLeft
        if (Physics.Raycast(WheelRL.transform.position, -WheelRL.transform.up, out hit, WheelRL.radius + WheelRL.suspensionDistance))
        {
            wheelPosition = hit.point + WheelRL.transform.up * WheelRL.radius;
        }
        else
            wheelPosition =

                    WheelRL.transform.position - WheelRL.transform.up * WheelRL.suspensionDistance;

        WheelRL_Trans.position = wheelPosition;



        //RearRight
        if (Physics.Raycast(WheelRR.transform.position, -WheelRR.transform.up, out hit, WheelRR.radius + WheelRR.suspensionDistance))
        {
            wheelPosition = hit.point + WheelRR.transform.up * WheelRR.radius;
        }
        else
            wheelPosition =

                    WheelRR.transform.position - WheelRR.transform.up * WheelRR.suspensionDistance;

        WheelRR_Trans.position = wheelPosition;
    }
	
	//Brake the vehicle, apply brake constantly when the player lift his hand from Gasbutton
	void CarBrake()
	{
		if(!Input.GetButton("Vertical"))
		{
			WheelRL.brakeTorque = maxBrakeTorque;
			
			WheelRR.brakeTorque = maxBrakeTorque;
			
			WheelRL.motorTorque = 0;
	
	        WheelRR.motorTorque = 0;
			
			braked = true;
		}
		else
		{
			WheelRL.brakeTorque = 0;
			WheelRR.brakeTorque = 0;
			
			braked = false;
		}
	}
	
	
	//The HandBrake, Control the Balance of the vehicle.
    void HandBrake()  
    {
        if (braked && Mathf.Abs(CarSpeed)>=0)
        {
            // Pressure eases 5% of the way toward maxbrakePressure each physics step; front torque
            // is maxHandBrakeTorque * reverseGearRatio * pressure, 100 * 4 * 2 = 800 at defaults.
            brakePressure = Mathf.Lerp(brakePressure, maxbrakePressure, 0.05f);

            WheelFL.brakeTorque = maxHandBrakeTorque * reverseGearRatio * brakePressure;

            WheelFR.brakeTorque = maxHandBrakeTorque * reverseGearRatio * brakePressure;


            WheelRL.motorTorque = 0;

            WheelRR.motorTorque = 0;



        }
        else
        {
            WheelFL.brakeTorque = 0;
            WheelFR.brakeTorque = 0;
        }
		
		if(ControlScript.FirstTouchDetected)
		{
			OneShotPlay_Script.Brake_Func();

		}
    } 
	
	//Make Transition from one Gear to Another
    void GearCalculation()
    {
        // Takes the first gear whose threshold exceeds the speed; at 50 that is gear 1 (past 45.6,
        // under 76.0). At or above the top threshold nothing matches and gearIndex keeps its
        // value.
        for (int i = 0; i < gearRatio.Length; i++)
        {
            if (CarSpeed < gearMaxSpeed[i])
            {
                gearIndex = i;
                break;
            }
        }

        prevGearIndex = gearIndex;
    }
	
	
    void TargetPosition()
    {
        JointSpring spring;
        spring = new JointSpring();

        spring.spring = WheelFL.suspensionSpring.spring;
        spring.damper = WheelFL.suspensionSpring.damper;
        // Target position rises with speed and is clamped: 10 gives 0.05, 20 or more gives 0.1.
        spring.targetPosition = Mathf.Lerp(0, 0.1f, Mathf.Abs(CarSpeed) / 20);

        WheelFL.suspensionSpring = spring;
        WheelFR.suspensionSpring = spring;
        WheelRL.suspensionSpring = spring;
        WheelRR.suspensionSpring = spring;

    }//---------------------------------------------------------------------------------PERPETUAL ACTION ENDS
}
