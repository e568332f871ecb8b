using UnityEngine;

public class AspectRatio : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<Camera>().aspect = 1.3333f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
