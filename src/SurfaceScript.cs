/*
 * Gives this road surface its own material copy at start, with the alpha taken from the parent
 * marker's object script.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		Material newmat;

		// A materialType of 0 picks the opaque material and any other value picks the alpha one;
		// Instantiate makes a copy, so setting the colour below leaves the loaded asset alone.
		if(transform.parent.GetComponent<MarkerScript>().objectScript.materialType == 0)
		{
			 newmat = (Material)Instantiate(Resources.Load("surfaceMaterial", typeof(Material)));
		}
		else
		{
			newmat = (Material)Instantiate(Resources.Load("surfaceAlphaMaterial", typeof(Material)));
						
		}
		Color textureColor = newmat.color;
		textureColor.a = transform.parent.GetComponent<MarkerScript>().objectScript.surfaceOpacity;
		newmat.color = textureColor;
		gameObject.renderer.sharedMaterial = newmat;

	}


}
