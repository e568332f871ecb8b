/*
 * Draws one bolt straight down from where it is spawned, as a single jagged line built at start,
 * and removes itself after timeOut seconds. UpdateBolt sizes the bolt with a downward raycast and
 * walks down in random steps, spawning sparks and lights along the way. It then redraws glow at
 * each point and spawns the thunder sound. SetStats overwrites the settings and must run before
 * Start builds the bolt.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Thunderbolt : MonoBehaviour
{
	public Color color = Color.white;
	public float width = 6;
	public LineRenderer lineRenderer;
	public float jump = 5;
	public int dis = 20;
	public int maxDistance = 120;
	public bool sparks = true;
	public float spread = 0.1f;
	public float timeOut = 0.5f;
	public Transform spark;
	public bool glow = true;
	public bool createLight = false;
	public Transform lightningLight;
	public Transform thunderSound;
	private Vector3[] curPos;
	
	public virtual void  Start (){
		Color lineColor = color;
		//alpha to max
		lineColor.a = 255;
		
		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.SetColors(lineColor, lineColor);
		lineRenderer.SetWidth(width, width);
		
		UpdateBolt();
	}
	
	/// <summary>
	/// ThunderCloud calls this in the same frame as Instantiate, so these values are already in
	/// place when Start runs.
	/// </summary>
	public virtual void  SetStats ( Color color2  ,   float width2  ,   float jump2  , int maxDistance2  , bool sparks2  ,   float spread2  ,   float timeOut2  , bool glow2  , bool createLight2 ){
		color = color2;
		width = width2;
		jump = jump2;
		maxDistance = maxDistance2;
		sparks = sparks2;
		spread = spread2;
		timeOut = timeOut2;
		glow = glow2;
		createLight = createLight2;
	}
	
	public virtual void  UpdateBolt (){
		RaycastHit hit;
		
		var i=0;
		float dropSinceLight = 0;
		Vector3 oldV = new Vector3();
		float curY = 0;
		
		List<Vector3> positions = new List<Vector3>();
		
		//if the raycast registers a collider
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, maxDistance)) {
			//set the distance to collider + 2
			dis = (int)Mathf.Round(hit.distance+2);
		}else{//if the ray shoots out
			//set distance to a default maximum
			dis = maxDistance;
		}
		
		//create a chain based on the distance
		while (curY > -dis) {
			// dis counts units of depth: a hit at 50 gives dis 52, and points are added until the
			// running height drops below -52.
			lineRenderer.SetVertexCount (i+1);
			
			// Each step drops 1.5 to 3.5 units and wanders up to plus or minus jump in x and z
			// from the previous point, so a 52-unit bolt takes about 15 to 35 points.
			var curVector = new Vector3(Random.Range(-jump+oldV.x,jump+oldV.x), Random.Range(-3.5f,-1.5f), Random.Range(-jump+oldV.z,jump+oldV.z));
			dropSinceLight += curVector.y;
			// Adding curY turns the step into an absolute height below the spawn point.
			curVector.y += curY;
			curY = curVector.y;
			
			lineRenderer.SetPosition(i, curVector);
			
			if(sparks == true){
				//the 'spread' represents the amount of spark/vector ratio
				if(Random.Range( -1, spread ) > 0){
					// The spark chance is uniform in [-1, spread), so spread 0.1 gives a spark at
					// about one point in eleven.
					var tempSpark = Instantiate(spark, transform.position, transform.rotation) as Transform;
					var sparkScript = tempSpark.GetComponent(typeof(SubLightning)) as SubLightning;
					
					tempSpark.parent = transform;
					tempSpark.transform.localPosition = curVector;
					
					sparkScript.color = color;
					sparkScript.frequency = timeOut;
				}
			}
			// dropSinceLight sums the drop since the last light; once it passes 20 units and
			// createLight is on, a light is placed at this point and the sum restarts.
			if(dropSinceLight < -20 && createLight == true){
				var tempLight = Instantiate(lightningLight, transform.position, transform.rotation) as Transform;
				tempLight.parent = transform;
				tempLight.transform.localPosition = curVector;
				tempLight.light.color = color;
				
				dropSinceLight = 0;
			}
			
			i++;
			oldV = curVector;
			
			//add current vector to current position array
			positions.Add(oldV);
		}
		
		curPos = positions.ToArray();
		
		if(glow == true)
			Glow();
		
		//add thunder sound
		Instantiate(thunderSound, transform.position, transform.rotation);
		
		// Sparks and lights are children, so they are removed together with the bolt after
		// timeOut.
		Destroy(gameObject, timeOut);
	}
	
	public virtual void  Glow (){
		particleEmitter.ClearParticles();
		particleEmitter.Emit(curPos.Length);
		var glowParts = particleEmitter.particles;
		
		for (var i=0; i<glowParts.Length; i++) {
			glowParts[i].position = curPos[i];
			glowParts[i].color = color;
			glowParts[i].size = width*8;
		}
		particleEmitter.particles = glowParts;
	}
}
