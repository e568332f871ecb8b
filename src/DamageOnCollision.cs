using UnityEngine;
// Extra script to detect continuous collides other than obstacles and scenary like railing, buildings , etc
public class DamageOnCollision : MonoBehaviour {

	private GameObject Bus;// Bus
	private BusMovement bus_Script;// Bus main script
	public Vector3 velocity;// velocity of bus
	public float impactForce;// force of the impact
	public float relativeLinearVelocity;// velocity against time
	private float prevVelocity;// previous velocity
	private ContactPoint contactPoint;// object used for contact point 
	private OneShotAudioPlay OneShotPlay_Script;// Impact sound

	void Start () {

		//Initializing variables and objects
		Bus = transform.parent.GetChild(0).gameObject;
		bus_Script = Bus.gameObject.GetComponent<BusMovement>(); 
		Physics.IgnoreCollision(Bus.collider,gameObject.collider);
		prevVelocity = Bus.rigidbody.velocity.magnitude;
		OneShotPlay_Script = transform.parent.GetChild(2).GetComponent<OneShotAudioPlay>();
		
	}


	void FixedUpdate () {

		// Making position and rotation of respective collider according to bus collider so as to apply collison dircetionally continuously
		// Example: For East , North, West, South we need collider of respective direction to be active to apply damage 
		// as if we put any one of them continuously then in case of reverse balcong bus will take damage along with other railing elements
		gameObject.rigidbody.position = Bus.rigidbody.position;
		gameObject.rigidbody.rotation = Bus.rigidbody.rotation;
		velocity = Bus.rigidbody.velocity;// getting velocity of bus
		
	}

	void OnTriggerEnter(Collider collider) {
		// if the bus passes through a tunnel's end then toggle inTunnel, which keeps rain and snow off inside
		if (collider.gameObject.tag == "Tunnel")
		{
			WeatherManager.inTunnel = !WeatherManager.inTunnel;

		}

	}

	void OnCollisionEnter(Collision collision){
		// make sure the we are not colliding with the road before applying damage
		if(collision.gameObject.tag != "Road")
		{
			bus_Script.totalDamage_Allowed = bus_Script.totalDamage_Allowed -  bus_Script.amount_OfDamage_OnCollision * 0.05f *Time.deltaTime * 50 ;
			
			Debug.Log("totalDamage_Allowed: " + bus_Script.totalDamage_Allowed);
		}

		if(collision.gameObject.tag == "Water"){
			bus_Script.totalDamage_Allowed = 0;

		}
		OneShotPlay_Script.ImpactSound(impactForce*2);

		DamageMetre.currentDamge = bus_Script.totalDamage_Allowed;

	}
}
