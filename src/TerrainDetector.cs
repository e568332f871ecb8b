/*
 * Handles terrain for one wheel. Each fixed step it reads the wheel's ground contact and marks the
 * wheel as on road, on rough ground or airborne. It then scales the wheel's friction curves by
 * contact force and a road or grass grip factor, and adds roll torques from contact force and
 * side slip to the bus body. Each frame it tracks off-road wheels through the shared
 * BusMovement.OffTyre_Count, drains totalDamage_Allowed while the bus moves on rough ground, and
 * mirrors that value into DamageMetre.currentDamge.
 */
using UnityEngine;

public class TerrainDetector : MonoBehaviour {

    private Transform Bus;
    private BusMovement bus_Script;

    private Transform CentreOfMass;
    private WheelCollider Wheel;

    /// <summary>
    /// Friction peaks read from the wheel in Start. Each fixed step rescales these originals, so
    /// later writes to the curves never compound.
    /// </summary>
    private  float maxExtremeValue_Forward;
    private  float maxAsymtopValue_Forward;
    private  float maxExtremeValue_SideWay;
    private  float maxAsymtopValue_SideWay;

    /// <summary>
    /// Bus Reaction for Road and Rough Terrain
    /// </summary>
    private  bool OnRough = false;
    /// <summary>
    /// When the wheel is airborne both flags are false, so neither the damage nor the off-tyre
    /// counter changes until the wheel lands.
    /// </summary>
    private bool OnRoad = true;

    public float gripForwardFactor;
    public float gripSideWayFactor;

    public float gripForwardFactor_Road = 1f;
    public float gripForwardFactor_Grass = 0.1f;

    public float gripSideWayFactor_Road = 1f;
    public float gripSideWayFactor_Grass = 0.1f;

    public float forceOnWheel;

    /// <summary>
    /// Refreshed only while the wheel is grounded. NormalReaction runs before DetectTerrain, so it
    /// uses the previous step's contact force.
    /// </summary>
    WheelHit hit;    // i need force on the wheel

    // R and P Perpendicular Distance Calculations
    public float WheelPerpendicularDistance_X;
    public float WheelPerpendicularDistance_Y;
    public float sideSlip;

    public float TorqueForce_NormalReacion_MultiPlier = 0.1f;
    public float TorqueForce_SideSlip_MultiPlier = 50000f;

    /// <summary>
    /// True while this wheel is counted in OffTyre_Count, so each wheel adds at most one to the
    /// shared count.
    /// </summary>
    private bool offRoadFlag = false;

    private OneShotAudioPlay OneShotPlay_Script;

    public static bool isHalfLife = false;
    public static bool rejuvinateBus = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {

        // Relies on the prefab layout: root child 0 is the bus, root child 2 holds the audio
        // player, and bus child 3 is the centre-of-mass marker.
        Bus = gameObject.transform.root.GetChild(0);
        bus_Script = Bus.GetComponent<BusMovement>();

        Wheel = transform.parent.GetComponent<WheelCollider>();

        OneShotPlay_Script = transform.root.GetChild(2).GetComponent<OneShotAudioPlay>();

        CentreOfMass = Bus.transform.GetChild(3);

        maxExtremeValue_Forward = Wheel.forwardFriction.extremumValue;
        maxAsymtopValue_Forward = Wheel.forwardFriction.asymptoteValue;
        maxExtremeValue_SideWay = Wheel.sidewaysFriction.extremumValue;
        maxAsymtopValue_SideWay = Wheel.sidewaysFriction.asymptoteValue;

        // Every detector copies the bus's starting damage allowance into the gauge's maximum and
        // current values.
        DamageMetre.TotalDamage_Allowed = bus_Script.totalDamage_Allowed;
        DamageMetre.currentDamge = DamageMetre.TotalDamage_Allowed;
        rejuvinateBus = false;
    }
	// Update is called once per frame
	void Update () {
        CalculateDamage();
	}



    private void CalculateDamage()
    {
        Calculate_OffTyreCount();
        // Each of four detectors subtracts a quarter of amount_ofDamage_4Tyre per second, so
        // together they take the full amount per second once all four wheels are off-road.
        if (OnRough && (bus_Script.OffTyre_Count >= 4) && Bus.rigidbody.velocity.magnitude > 1f) // Looks at 4 wheels of topology bus are off track
        {
            bus_Script.totalDamage_Allowed = bus_Script.totalDamage_Allowed - ((bus_Script.amount_ofDamage_4Tyre / 4f) * Time.deltaTime);
            OneShotPlay_Script.OffTrack_Func(0.25f);
        }
        else if (OnRough && (bus_Script.OffTyre_Count < 4) && Bus.rigidbody.velocity.magnitude > 1)  // checks for 1 tyre as in Deluxe Bus and the engine hasnt broke too
        {
            // Here each off-road wheel applies the full amount_ofDamage_1Tyre per second, so two
            // wheels off-road drain the bus at twice that rate.
            bus_Script.totalDamage_Allowed = bus_Script.totalDamage_Allowed - (bus_Script.amount_ofDamage_1Tyre * Time.deltaTime);
            OneShotPlay_Script.OffTrack_Func(0.25f);
        }
        else if (OnRough)
        {
            if (Bus.rigidbody.velocity.magnitude < 1)
            {
                OneShotPlay_Script.audioSources[1].Stop();
            }
        }
        // Restoring uses the maximum captured in Start, halved when isHalfLife is set. The flag is
        // cleared by the first detector that sees it.
        if (rejuvinateBus)
        {
            if (!isHalfLife)
            {
                bus_Script.totalDamage_Allowed = DamageMetre.TotalDamage_Allowed;
            }
            else
            {
                bus_Script.totalDamage_Allowed = DamageMetre.TotalDamage_Allowed/2f;
            }
            rejuvinateBus = false;
        }
        DamageMetre.currentDamge = bus_Script.totalDamage_Allowed;
    }
    private void Calculate_OffTyreCount()
    {
       // Counts transitions only: +1 when the wheel leaves the road and -1 when it returns. The
       // off-track sound stops once no wheel is counted.
       if (OnRough && !offRoadFlag)
       {
           bus_Script.OffTyre_Count += 1;
           offRoadFlag = true;
       }
       else if (OnRoad && offRoadFlag)
       {
           bus_Script.OffTyre_Count -= 1;
           offRoadFlag = false;
           if (bus_Script.OffTyre_Count <= 0)
           {
              OneShotPlay_Script.audioSources[1].Stop();
           }
       }
    }




	// FixedUpdate is called once in a Fixed Time-step
	void FixedUpdate () {
        // Order matters: friction is set from the last contact, then the contact is refreshed,
        // then the torques use the fresh contact.
        NormalReaction();
        DetectTerrain();
        PMI();
	}

    /// <summary>
    /// Function to calculate normal reaction on Wheels based on angle on which it lands
    /// </summary>
    void NormalReaction()
    {
        
        float bus_Z_SurfaceAngle = Vector3.Angle(-Vector3.up, Bus.transform.forward);  //  tyre normal may suffice
        
        float tyreRotation = gameObject.transform.eulerAngles.z;

        bus_Z_SurfaceAngle = bus_Z_SurfaceAngle * Mathf.Deg2Rad;
        tyreRotation = tyreRotation * Mathf.Deg2Rad;

        // An airborne wheel takes the grass factors, since OnRoad is false.
        if(OnRoad)
        {
            gripForwardFactor = gripForwardFactor_Road;
            gripSideWayFactor = gripSideWayFactor_Road;
        }
        else
        {
            gripForwardFactor = gripForwardFactor_Grass;
            gripSideWayFactor = gripSideWayFactor_Grass;
        }



        /// normall reaction of vehicle wheel is reduced to make wheel skid with a factors for contact angles
        /// if equal, car normal will slip easily
        /// if a factor is given on contact, car will have mild slips, the factor depends on coorling value
        /// 
        float normalReactionForward = hit.force * gripForwardFactor;        // Forward and Backward Friction Factors
        float normalReactionSideWay = hit.force * gripSideWayFactor;           // Left and Right Friction Factors
        SetWheelFrictionCurve(normalReactionForward, normalReactionSideWay);
    }

    void DetectTerrain()
    {
        if (Wheel.isGrounded)
        {
            Wheel.GetGroundHit(out hit);

            if (hit.collider.tag == "Road")
            {
                OnRoad = true;
                OnRough = false;
            }
            else
            {
                OnRough = true;
                OnRoad = false;
            }
            forceOnWheel = hit.force;
        }
        else
        {
            OnRough = false;
            OnRoad = false;
        }

 
    }
    /// <summary>
    /// Function to check car state on surface as per damage done by surface on car (mainly sliding)
    /// </summary>
    /// <param name="normalReactionForward_Factor"></param>
    /// <param name="normalReactionSideWay_Factor"></param>
    void SetWheelFrictionCurve(float normalReactionForward_Factor, float normalReactionSideWay_Factor)    
    {
        //forwardwheelFriction
        WheelFrictionCurve forwardWheelFriction= Wheel.forwardFriction;
        
        // Peak friction scales with contact force over 10000. With force 10000, road grip 1 and an
        // original extremum of 1, the value is 1; on grass, grip 0.1 gives 0.1.
        forwardWheelFriction.extremumValue = normalReactionForward_Factor*(maxExtremeValue_Forward/10000);
        forwardWheelFriction.asymptoteValue = normalReactionForward_Factor * (maxAsymtopValue_Forward / 10000);

        //sideways wheelfriction curve
        WheelFrictionCurve sideWayWheelFriction = Wheel.sidewaysFriction;
        sideWayWheelFriction.extremumValue = normalReactionSideWay_Factor * (maxExtremeValue_SideWay / 10000);
        sideWayWheelFriction.asymptoteValue = normalReactionSideWay_Factor * (maxAsymtopValue_SideWay / 10000);
        

        // WheelFrictionCurve is a struct, so the edited copies only take effect when assigned back
        // to the wheel.
        Wheel.forwardFriction = forwardWheelFriction;
        Wheel.sidewaysFriction = sideWayWheelFriction;
    }


    /// <summary>
    /// Making 3D physics movement by adding roll torques about the bus's forward axis
    /// </summary>
    
    void PMI()             // for every wheel, pmi function is executed but through trigger colliders because they are putted at terrain detection part only
    {

        if (Wheel.isGrounded)
        {
            //Roll from the contact force
            Vector3 wheelDistance_X = Wheel.transform.position - CentreOfMass.transform.position;     // resolving forces along bus gameObject
            // Offset of the wheel from the centre of mass along the bus's local x axis, used as
            // the lever arm for the roll torque.
            WheelPerpendicularDistance_X = Bus.InverseTransformDirection(wheelDistance_X).x;
            float normalReactionForce = hit.force * WheelPerpendicularDistance_X;

            // For an offset of 1.2 and a contact force of 8000, the torque is -9600 * 0.1 = -960
            // about the bus's forward axis.
            float torqueToAdd_NormalReaction = (-normalReactionForce) * TorqueForce_NormalReacion_MultiPlier;   
            Bus.rigidbody.AddTorque(Bus.transform.forward * torqueToAdd_NormalReaction);     

            //Roll from the side slip
            Vector3 wheelDistance_Y = hit.point - CentreOfMass.transform.position;    // resolving forces along bus gameObject
            WheelPerpendicularDistance_Y = Bus.InverseTransformDirection(wheelDistance_Y).y;
            
            sideSlip = hit.sidewaysSlip;
            // Side slip times the contact point's local height relative to the centre of mass.
            // Slip 0.02 at -0.8 gives -0.016, which scales by 50000 to a torque of -800.
            float sideSlipForce = hit.sidewaysSlip * WheelPerpendicularDistance_Y;

            float torqueToAdd_SideSlip = sideSlipForce * TorqueForce_SideSlip_MultiPlier;
            Bus.rigidbody.AddTorque(Bus.transform.forward * torqueToAdd_SideSlip); 
        }
    }
    
}
