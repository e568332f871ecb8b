/*
 * Builds a short spark branch once at start: a line wanders forward from the local origin in
 * random steps until its z passes dis. The line can be aimed in a random, mostly downward
 * direction, and glow particles are placed at its points. It stays until a DestroySpark message
 * removes it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SubLightning : MonoBehaviour
{
	public bool pointDown = true;
	public Color color = Color.white;
	public float width = 0.25f;
	public LineRenderer lineRenderer;
	public float frequency = 1.5f;
	public float jump = 1.5f;
	public float dis = 3.0f;
	public bool glow = true;
	private Vector3[] curPos;
	
	public virtual void  Start (){
		Color lineColor = color;
		//alpha to max
		lineColor.a = 255;
		
		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.SetColors(lineColor, lineColor);
		lineRenderer.SetWidth(width, width);
		
		UpdateChains();
	}
	
	public virtual void  UpdateChains (){
		var i=1;
		Vector3 oldV = new Vector3();
		float curZ = 0;
		
		List<Vector3> positions = new List<Vector3>();
		
		if(pointDown == true)
			transform.eulerAngles = new Vector3(Random.Range(60,120), Random.Range(-180,180), Random.Range(-90,90));
		
		while(curZ < dis){
			// The count grows by one vertex per pass; vertex 0 is never assigned here, and the
			// first random point goes to vertex 1, so curPos holds every vertex except the first.
			lineRenderer.SetVertexCount (i+1);
			
			// Each point moves up to plus or minus jump in x and y from the previous one and 0 to
			// 1 forward in z, so with dis 3 the loop runs at least three passes.
			var curVector = new Vector3(Random.Range(-jump+oldV.x,jump+oldV.x), Random.Range(-jump+oldV.y,jump+oldV.y), Random.Range(0+oldV.z,1+oldV.z));
			curZ = curVector.z;
			
			lineRenderer.SetPosition(i, curVector);
			i++;
			oldV = curVector;
			
			//add current vector to current position array
			positions.Add(oldV);
		}
		
		curPos = positions.ToArray();
		
		if(glow == true)
			Glow();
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
	
	public virtual void  DestroySpark (){
		Destroy(gameObject);
	}
}
