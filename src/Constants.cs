/*
 * Holds game-wide values as statics and constants read by other scripts: per-bus time thresholds,
 * unlock prices, a reward amount, setting key names and language names.
 */
using UnityEngine;

public class Constants : MonoBehaviour 
{

	/// <summary>
	/// Ten entries per bus, one array per bus, numbered so that Bus1 pairs with BusSelection index
	/// 0.
	/// </summary>
	public static readonly int[] Bus1TimeThresholds = { 40, 45, 190, 270, 300, 420, 230, 260, 320, 470 };
	
	public static readonly int[] Bus2TimeThresholds = { 40, 50, 200, 290, 360, 480, 265, 320, 470, 480 };
	
	public static readonly int[] Bus3TimeThresholds = { 45, 60, 240, 260, 320, 445, 220, 265, 320, 440 };
	
	public static readonly int[] Bus4TimeThresholds = { 40, 50, 230, 280, 290, 470, 240, 260, 300, 500 };
	
	public static readonly int[] Bus5TimeThresholds = { 32, 45, 180, 290, 480, 420, 205, 290, 410, 480 };

	/// <summary>
	/// Bus 1 has no price because index 0 is always unlocked; BuyBus maps index n to the price of
	/// bus n+1, so index 3 costs 2000.
	/// </summary>
	public const int Bus2Price = 500;
	public const int Bus3Price = 1000;
	public const int Bus4Price = 2000;
	public const int Bus5Price = 3000;

	public const int RewardCoins = 25;

	/// <summary>
	/// These hold key names only; the purchased check in BusPurchaseController expects the stored
	/// value to contain "YES".
	/// </summary>
	public const string bus2purchased 		= "MountainRide_Bus2Purchased";
	public const string bus3purchased 		= "MountainRide_Bus3Purchased";
	public const string bus4purchased 		= "MountainRide_Bus4Purchased";
	public const string bus5purchased 		= "MountainRide_Bus5Purchased";

	public const string cameraTutorialShown = "MountainRide_CameraTutorialShown";
	public const string headlightTutorialShown = "MountainRide_HeadlightTutorialShown";

	public const string rememberMe			= "MountainRide_RememberMe";

	public const string languageSelected	= "MountainRide_LanguageSelected";

	public const string soundMuted			= "MountainRide_soundMuted";

	public const string levelCrossed		= "MountainRide_levelCrossed";


	// Languages
	public const string LANG_ENG = "English";
	public const string LANG_FRE = "French";
	public const string LANG_ITA = "Italian";
	public const string LANG_GER = "German";
	public const string LANG_SPA = "Spanish";
	public const string LANG_POR = "Portuguese";
	public const string LANG_CHI = "Chinese";

	public const string KEY_REWARD_COOLDOWN_TIME = "RewardCooldownTime";
}
