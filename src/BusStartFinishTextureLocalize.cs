/*
 * Sets this object's material texture once, in Start, from localizedTex according to the saved
 * language.
 */
using UnityEngine;
using System.Collections;

public class BusStartFinishTextureLocalize : MonoBehaviour {

	public Texture[] localizedTex;

	// Use this for initialization
	void Start ()
	{
		// Languages map to slots 0 to 5 in the order English, French, Italian, German, Spanish,
		// Portuguese, so localizedTex needs six entries; a saved language matching none of them
		// keeps the existing texture.
		if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("English")) {
			renderer.material.mainTexture = localizedTex [0];
		} else if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("French")) {
			renderer.material.mainTexture = localizedTex [1];
		} else if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("Italian")) {
			renderer.material.mainTexture = localizedTex [2];
		} else if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("German")) {
			renderer.material.mainTexture = localizedTex [3];
		} else if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("Spanish")) {
			renderer.material.mainTexture = localizedTex [4];
		} else if (MountainRideMemoryHandler.GetLanguageSelected ().Contains ("Portuguese")) {
			renderer.material.mainTexture = localizedTex [5];
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator SetLanguageTextures()
	{
		yield return new WaitForSeconds (3f);
	}
}
