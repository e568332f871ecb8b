/*
 * Exposes a Texture array assigned in the Inspector; its lifecycle methods are empty.
 */
using UnityEngine;

public class BusStartTextureLocalize : MonoBehaviour {

	public Texture[] startTexture;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
