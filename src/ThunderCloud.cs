/*
 * Drops bolts endlessly from a coroutine started in Start. Each pass spawns a Thunderbolt at a
 * random world x and z within plus or minus range, at the cloud's height, and copies the cloud's
 * settings into it. It then waits a random 0 to frequency seconds before the next bolt.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThunderCloud : MonoBehaviour
{
	public float frequency = 10;
	public float range = 100;
	public Transform thunderbolt;
	public Color color = Color.white;
	public float width = 6;
	public float jump = 5;
	public int maxDistance = 120;
	public bool sparks = true;
	public float spread = 0.1f;
	public float timeOut = 0.5f;
	public bool glow = true;
	public bool createLight = true;
	private float delay = 3;
	
	public virtual void  Start (){
		StartCoroutine(MakeThunder());
	}
	
	public virtual IEnumerator  MakeThunder (){
		var run = true;
		
		while(run == true){
			delay = Random.Range(0,frequency);
			
			var curPos = new Vector3(Random.Range(-range,range), transform.position.y, Random.Range(-range,range));
			var bolt = Instantiate(thunderbolt, curPos, transform.rotation) as Transform;
			var script = bolt.GetComponent(typeof(Thunderbolt)) as Thunderbolt;
			
			script.SetStats(color, width, jump, maxDistance, sparks, spread, timeOut, glow, createLight);
			
			yield return new WaitForSeconds(delay);
		}
	}
}
