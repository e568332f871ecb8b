/*
 * Sets the chosen language and turns touches into raycasts against scene colliders. It signals
 * BusSelection through static flags: the arrows move the selection on touch end, and the select
 * button swaps its sprite on touch down and confirms on touch up. Escape returns to
 * LevelSelection.
 */
using UnityEngine;
using System;

public class UIController : MonoBehaviour {
	public Camera camera;
	
	int TouchCount;
	private Touch[] myTouch;
	public Sprite[] selectButton_Sprite;
	
	void Start ()
	{
		Lean.LeanLocalization.Instance.SetLanguage(LanguageSelectionScreen.languageSelected);		
	}
	
	void Update () {
		DetectTouch();
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel("LevelSelection");
			Resources.UnloadUnusedAssets();
		} 
		
	}
	
	void DetectTouch()
	{
		if(Input.touchCount > 0)
		{
			TouchCount = Input.touchCount;			
			myTouch = Input.touches;			
			for(int i=0 ; i<TouchCount; i++)
			{
				// Only touches in the start and end phases are passed on; moved or stationary
				// touches are ignored.
				if(myTouch[i].phase == TouchPhase.Began)
				{
					DetectObject(myTouch[i]);									
				} 
				else if(myTouch[i].phase == TouchPhase.Ended)
				{
					DetectObject(myTouch[i]);
				}
			} 
		}
	}
		
	void DetectObject(Touch myTouch)
	{		
		Ray TouchRay = camera.ScreenPointToRay(myTouch.position);
		RaycastHit Hit;
		if (Physics.Raycast(TouchRay, out Hit, Mathf.Infinity))
		{
			if(Hit.collider.name.Equals("RightArrow"))
			{
				if(myTouch.phase == TouchPhase.Ended)
				{
					BusSelection.moveRight=true;
				}				
			}
			else if(Hit.collider.name.Equals("LeftArrow"))
			{
				if(myTouch.phase == TouchPhase.Ended)
				{
					BusSelection.moveLeft=true;				
				}
			} 
			else if(Hit.collider.name.Equals("SelectButton"))
			{
				if(myTouch.phase == TouchPhase.Began)
				{
					// Index 1 is the pressed look and index 0 the normal look, so the array needs
					// at least two sprites.
					Hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = selectButton_Sprite[1];
				}
				else if(myTouch.phase == TouchPhase.Ended)
				{
					Hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = selectButton_Sprite[0];
					BusSelection.selectBus = true;
				}
			} 
		}
	}
}
