/*
 * Draws a flickering beam along the object's local forward axis with a LineRenderer of dis points,
 * spaced one unit apart in z. Each FixedUpdate adds speed times the frame time to curTime. While
 * curTime is below delay, the points are slerped from oldPos toward newPos; once it reaches delay,
 * UpdateVectors picks a fresh random target set. Optional steps then run in a fixed order: a
 * forward raycast can resize all three arrays, sparks are spawned and removed again on the next
 * step through DestroySpark, lights follow every fifth point, and glow particles are redrawn at
 * each point.
 */
using UnityEngine;

[System.Serializable]
public class Lightning : MonoBehaviour
{
	public Color color = Color.white;
	public float width = 1.5f;
	public LineRenderer lineRenderer;
	public float speed = 30;
	public float jump = 4;
	public int dis = 20;
	public bool updateDistance;
	public int maxDistance = 500;
	public bool sparks = false;
	public float spread = 0.001f;
	public Transform spark;
	public bool clampStart = true;
	public bool clampEnd = true;
	public bool glow = true;
	public bool createLight = false;
	public Transform lightObj;
	public bool runWhileOutOfSight;
	
	/// <summary>
	/// Three parallel arrays of length dis: oldPos holds where the current blend started, newPos
	/// holds its random target, and curPos holds the blended point actually drawn. UpdateDis
	/// reallocates all three together.
	/// </summary>
	private Vector3[] oldPos;
	private Vector3[] curPos;
	private Vector3[] newPos;
	private Transform myTrans;
	public Transform[] lights;
	/// <summary>
	/// Shared index for the blend loop in FixedUpdate; it is set to 0 both before and after every
	/// pass.
	/// </summary>
	private int i = 0;
	
	//time from start of one lightning jmp until another
	private float curTime;
	/// <summary>
	/// With delay 1 and speed 30, curTime reaches delay after about 1/30 second of accumulated
	/// time, so new targets are chosen roughly 30 times a second.
	/// </summary>
	private float delay = 1f;
	
	public virtual void  Start (){
		Color lineColor = color;
		//alpha to max
		lineColor.a = 255;
		
		myTrans = transform;
		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.SetColors(lineColor, lineColor);
		lineRenderer.SetWidth(width, width);
		// The vertex count, the arrays and dis must agree, because every loop below indexes up to
		// dis-1.
		lineRenderer.SetVertexCount (dis);
		
		oldPos = new Vector3[dis];
		curPos = new Vector3[dis];
		newPos = new Vector3[dis];
		lights = new Transform[0];
		
		// Fills newPos so the first FixedUpdate has targets to blend toward.
		UpdateVectors();
	}
	
	public virtual void  FixedUpdate (){
		//delete sparks
		transform.BroadcastMessage("DestroySpark", SendMessageOptions.DontRequireReceiver);
		
		//update distance based on raycast
		if(updateDistance == true)
			UpdateDis();
		
		//iterate through time until delay is reached
		curTime += speed * Time.deltaTime;
		// On the step that reaches delay the points are not redrawn; the line keeps its last
		// positions while new targets are chosen.
		if (curTime >= delay) {
			//make sure i is 0
			i = 0;
			//update vectors after delay
			UpdateVectors();
			//reset time
			curTime = 0;
		}
		else {
			//move between old and cur vectors based on time
			while (i<dis) {
				// Slerp treats each point as a direction from the local origin, so a point swings
				// along an arc rather than a straight line; at curTime/delay of 0.5 it is halfway
				// between old and new.
				curPos[i] = Vector3.Slerp(oldPos[i],newPos[i], curTime/delay);
				
				lineRenderer.SetPosition(i, curPos[i]);
				
				//instantiate sparks at a little less than full lightning
				if(sparks == true){
					//the spread represents the amount of spark/vector ratio
					if(Random.Range( -1, spread ) > 0){
						// Random.Range(-1, spread) is uniform in [-1, spread), so with spread
						// 0.001 each point spawns a spark with a chance of 0.001/1.001, about one
						// in a thousand.
						Transform curSpark = Instantiate(spark, myTrans.position, Random.rotation) as Transform;
						var curScript = curSpark.GetComponent(typeof(SubLightning)) as SubLightning;
						
						curSpark.parent = transform;
						// Parenting first lets the local position put the spark at this beam point
						// in the beam's own space.
						curSpark.transform.localPosition = curPos[i];
						
						// SubLightning.Start has not run yet, so this colour is the one it uses
						// for its line and glow.
						curScript.color = color;
					}
				}
				i++;
			}
			//reset i
			i = 0;
		}
		
		if(createLight == true)
			MakeLights();
		else if (lights.Length > 0){
			// With createLight off, any lights left from earlier steps are destroyed and the array
			// is emptied.
			for(int x=0; x < lights.Length; x++)
				Destroy(lights[x].gameObject);
			lights = new Transform[0];
		}
		
		//clear particles for new glow every frame
		particleEmitter.ClearParticles();
		
		if(glow == true)
			Glow();
	}
	
	/// <summary>
	/// Gives each point a random target with x and y within plus or minus jump and z fixed at the
	/// point index. Each blend restarts from the point's current drawn position.
	/// </summary>
	public virtual void  UpdateVectors (){
		for (int i=0; i<dis; i++) {
			//create random vectors
			newPos[i] = new Vector3(Random.Range(-jump,jump), Random.Range(-jump,jump), i);
			
			//make sure current vectors are correct
			curPos[i].z = newPos[i].z;
			oldPos[i] = curPos[i];
		}
		
		//make start not fly by setting start vector to <0,0,0>
		newPos[0] = Vector3.zero;
		
		//dont clamp end if line renderer is only 2 vectors long
		if(dis > 2)
			newPos[dis-1] = new Vector3(0,0, dis-1);
		
		//make sure current vectors are correct
		curPos[0].z = newPos[0].z;
		curPos[dis-1].z = newPos[dis-1].z;
		oldPos[0] = curPos[0];
		oldPos[dis-1] = curPos[dis-1];
	}
	
	/// <summary>
	/// Resizes the beam to the hit distance plus 1.5, rounded, or to maxDistance on a miss; a hit
	/// at 7.8 gives dis 9 and nine points. Existing points are copied over up to the shorter
	/// length, and if the beam grows, FixNewVectors fills the added tail.
	/// </summary>
	public virtual void  UpdateDis (){
		//create a hit to determine where a collider is
		RaycastHit hit;
		//the vector the raycast is launched in
		var direction = transform.TransformDirection (Vector3.forward);
		
		//temporary store the old vectors
		Vector3[] oldTemp = oldPos;
		// Only the references are kept; the fresh arrays assigned below leave these old arrays
		// intact for the copy.
		Vector3[] curTemp = curPos;
		Vector3[] newTemp = newPos;
		
		//if the raycast registers a collider
		if (Physics.Raycast(myTrans.position, direction, out hit, maxDistance)) {
			//set the distance to collider + 1.5
			dis = (int)Mathf.Round(hit.distance+1.5f);
			//set up new vecotr arrays
			oldPos = new Vector3[dis];
			curPos = new Vector3[dis];
			newPos = new Vector3[dis];
			//set linerenderer vector count to new vectors
			lineRenderer.SetVertexCount (dis);
		}else{//if the ray shoots out
			//set distance to a default maximum
			dis = maxDistance;
			//set up new vector arrays
			oldPos = new Vector3[dis];
			curPos = new Vector3[dis];
			newPos = new Vector3[dis];
			//set linerenderer vector count to new vectors
			lineRenderer.SetVertexCount (dis);
		}
		//keep old vectors
		for(var x=0; x<newTemp.Length && x<newPos.Length; x++){
			oldPos[x] = oldTemp[x];
			curPos[x] = curTemp[x];
			newPos[x] = newTemp[x];
		}
		
		//create new vectors for new part on line renderer
		if(newTemp.Length < newPos.Length)
			FixNewVectors(newTemp.Length);
	}
	
	/// <summary>
	/// Gives each added point from end onward a random target at z equal to its index. Its current
	/// and old values start at (0,0,x), so new tail points grow out from the beam axis.
	/// </summary>
	public virtual void  FixNewVectors ( int end  ){
		//start fixing new points from the end of the old line renderer on
		for (int x=end; x<newPos.Length; x++){
			//create random vectors
			newPos[x] = new Vector3(Random.Range(-jump,jump), Random.Range(-jump,jump), x);
			
			//make sure current vectors are correct
			curPos[x].z = newPos[x].z;
			oldPos[x] = curPos[x];
		}
	}
	
	/// <summary>
	/// Places a light at every fifth point: with dis 20, j runs from 1 to 3 and lights sit at
	/// points 5, 10 and 15. Lights beyond dis/5 - 1 are destroyed from the end first, and all
	/// lights are moved to their points every step.
	/// </summary>
	public virtual void  MakeLights (){
		if(lights.Length > 0 && lights.Length >= dis/5){
			while(lights.Length > 0 && lights.Length >= dis/5){
				Destroy(lights[lights.Length-1].gameObject);
				System.Array.Resize(ref lights, lights.Length-1);
			}
		}
				
		//instantiate lights for every 5 vectors, set lights local position
		for (var j=1; j<dis/5; j++) {			
			// j exceeds the count only when lights[j-1] does not exist yet, so one is created and
			// appended into that slot.
			if (j > lights.Length){
				var newLight = Instantiate(lightObj, this.myTrans.position, myTrans.rotation) as Transform;
				newLight.parent = myTrans;
				newLight.light.color = this.color;
				System.Array.Resize(ref lights, lights.Length+1);
				lights[lights.Length-1] = newLight;
			}
			lights[j-1].localPosition = curPos[j*5];
		}
	}
	
	//make particles at each vector the line renderer has
	public virtual void  Glow (){
		// Emits dis particles into the emitter cleared earlier in FixedUpdate and pins them to the
		// drawn points, at eight times the beam width.
		particleEmitter.Emit(dis);
		var glowParts = particleEmitter.particles;
		
		for (var i=0; i<glowParts.Length; i++) {
			glowParts[i].position = curPos[i];
			glowParts[i].color = color;
			glowParts[i].size = width*8;
		}
		particleEmitter.particles = glowParts;
	}
	
	//makes it so the scene doesnt update when off the screen
	public virtual void  OnBecameVisible () {
		enabled = true;
	}
	
	public virtual void  OnBecameInvisible () {
		// With runWhileOutOfSight set, the beam keeps updating while off screen.
		if(!runWhileOutOfSight)
			enabled = false;
	}
}
