// The scenes in build order, as the game's LoadLevel calls number them; LightningGun is opened with load only.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("SplashScene", SplashScene);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("LanguageSelection", LanguageSelection);
		Engine.RegisterScene("LevelSelection", LevelSelection);
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("BusSelection", BusSelection);
		Engine.RegisterScene("BusGameScene", BusGameScene);
		Engine.RegisterScene("LightningGun", LightningGun);
	}
}
