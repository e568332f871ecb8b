/*
 * Holds two static mute flags readable game-wide; Start and Update are empty.
 */
using UnityEngine;

public class AudioController{
	
public static bool audioMute;
public static bool musicMute;

void Start () {

}
	
void Update () {

	}
}
