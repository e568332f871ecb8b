/*
 * Plays the attached sound after waiting the distance to the MainCamera-tagged object divided by
 * 340.29 seconds, so 200 units waits about 0.59 s; it then removes the object after timeOut.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThunderDelay : MonoBehaviour
{
	public bool delaySound = true;
	public float timeOut =6;
	
	public virtual IEnumerator  Start (){
		if(delaySound == true)
			yield return new WaitForSeconds ( Vector3.Distance ( GameObject.FindWithTag("MainCamera").transform.position , transform.position ) / 340.29f );
		
		audio.Play();
		Destroy(gameObject, timeOut);
	}
}
