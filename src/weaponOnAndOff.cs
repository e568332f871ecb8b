/*
 * Shows a hint label, and on each Fire1 press flips every object in lightnings between active and
 * inactive. Each object is flipped on its own, so objects that start in different states stay
 * opposite.
 */
using UnityEngine;

[System.Serializable]
public class weaponOnAndOff : MonoBehaviour
{
	public GameObject[] lightnings;
	private bool alreadyOn = true;

	public virtual void  OnGUI (){
		GUI.Label (new Rect (0, 0 ,300,200), "Click to turn lightning gun on and off");
	}
 
	// Update is called once per frame 
	public virtual void  Update (){
		if(Input.GetButtonDown("Fire1")){
			for(var i = 0; i < lightnings.Length; i ++){
				lightnings[i].active = !lightnings[i].active;	
			}	
			if(alreadyOn == false){
				alreadyOn= true;
			}else{
				alreadyOn= false;
			}
		}
	}
}
