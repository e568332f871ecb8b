using UnityEngine;
using UnityEngine.UI;

public class DamageMetre : MonoBehaviour {

	// Use this for initialization
	private Transform TopBlink;
	void Start () {
		currentDamge = 200;
		TopBlink = transform.parent.GetChild(2);
	}
	public	static float currentDamge =5; // removable damage 
	public	static float TotalDamage_Allowed;
	private bool increaseHealthShown;
	// Update is called once per frame


	void Update () {
		if(TerrainDetector.isHalfLife == false){
			if(CPReset.oneHealth == false){
				if (currentDamge < 150 )
				{
					
					if(increaseHealthShown == false){
						UI_Script.increaseHealthShow = true;
						increaseHealthShown = true;
						CPReset.oneHealth = true;
					}
					
				}
			}
		}
		else{
			if(CPReset.oneHealth == false){
				if (currentDamge < 300 )
				{
					
					if(increaseHealthShown == false){
						UI_Script.increaseHealthShow = true;
						increaseHealthShown = true;
						CPReset.oneHealth = true;
					}
				}
			}
		}

		if(TerrainDetector.isHalfLife == false){
			if(currentDamge > 0){
				GetComponent<Image> ().fillAmount = currentDamge/TotalDamage_Allowed;// applied current damage
			}
			else{
				currentDamge = 0;
				GetComponent<Image> ().fillAmount = 0;
			}
		}
		else{
			if(currentDamge > 0){
				GetComponent<Image> ().fillAmount = currentDamge/TotalDamage_Allowed/2;// applied current damage
			}
			else{
				currentDamge = 0;
				GetComponent<Image> ().fillAmount = 0;
			}
		}
		//This is to animate the visibility of a helth metere element with color blinking 
		float elementMaskHeight = 6 * (1 - GetComponent<Image> ().fillAmount);
		TopBlink.localPosition = new Vector3 (TopBlink.localPosition.x, 10.45f - elementMaskHeight, TopBlink.localPosition.z);


	}
}
