using UnityEngine;

public static partial class Scenes
{
	static void BusGameScene() { }
	static void LightningGun() { }
}
