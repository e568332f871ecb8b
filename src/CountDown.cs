/*
 * Shows the countdown sprite and animation, and sets the time scale: ActivateCountDown starts it,
 * and both deactivate methods hide the sprite.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void ActivateCountDown()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<Animator>().SetTrigger ("CountDown");
		
	}
	void DeactivateCountDown()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		Time.timeScale = 1;
	}

	public void ForceDeactivateCountDown(){
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<Animator>().SetTrigger ("ForceStop");
		// A time scale of zero keeps the game frozen after a forced stop.
		Time.timeScale = 0;
	}
}
