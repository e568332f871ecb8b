/*
 * Static wrappers over Unity PlayerPrefs that store bus purchases, tutorial flags, remember-me,
 * language, sound mute, music mute and level progress under fixed keys that all begin with
 * MountainRide_. Each setter writes one key and its getter reads the same key back, so the key
 * strings are the only link between saving and loading. Callers such as the menu slider store
 * "YES" or "NO" and test the value with Contains("YES").
 */
using UnityEngine;

public class MountainRideMemoryHandler : MonoBehaviour
{

    public static void SetBus2Purchased(string bus2Purchased)
    {
        PlayerPrefs.SetString("MountainRide_Bus2Purchased", bus2Purchased);
    }
    public static string GetBus2Purchased()
    {
        // An unset key reads back as an empty string, which callers checking for "YES" treat as
        // not purchased.
        return PlayerPrefs.GetString("MountainRide_Bus2Purchased");
    }

    public static void SetBus3Purchased(string bus3Purchased)
    {
        PlayerPrefs.SetString("MountainRide_Bus3Purchased", bus3Purchased);
    }
    public static string GetBus3Purchased()
    {
        return PlayerPrefs.GetString("MountainRide_Bus3Purchased");
    }

    public static void SetBus4Purchased(string bus4Purchased)
    {
        PlayerPrefs.SetString("MountainRide_Bus4Purchased", bus4Purchased);
    }
    public static string GetBus4Purchased()
    {
        return PlayerPrefs.GetString("MountainRide_Bus4Purchased");
    }

    public static void SetBus5Purchased(string bus5Purchased)
    {
        PlayerPrefs.SetString("MountainRide_Bus5Purchased", bus5Purchased);
    }
    public static string GetBus5Purchased()
    {
        return PlayerPrefs.GetString("MountainRide_Bus5Purchased");
    }

    public static void SetCameraTutorialShown(string cameraTutorialShown)
    {
        PlayerPrefs.SetString("MountainRide_CameraTutorialShown", cameraTutorialShown);
    }

    public static string GetCameraTutorialShown()
    {
        return PlayerPrefs.GetString("MountainRide_CameraTutorialShown");
    }

    public static void SetHeadlightTutorialShown(string headlightTutorialShown)
    {
        PlayerPrefs.SetString("MountainRide_HeadlightTutorialShown", headlightTutorialShown);
    }

    public static string GetHeadlightTutorialShown()
    {
        return PlayerPrefs.GetString("MountainRide_HeadlightTutorialShown");
    }

    public static void SetRememberMe(string rememberMe)
    {
        PlayerPrefs.SetString("MountainRide_RememberMe", rememberMe);
    }
    public static string GetRememberMe()
    {
        return PlayerPrefs.GetString("MountainRide_RememberMe");
    }

    public static void SetLanguageSelected(string languageSelected)
    {
        PlayerPrefs.SetString("MountainRide_LanguageSelected", languageSelected);
    }
    public static string GetLanguageSelected()
    {
        return PlayerPrefs.GetString("MountainRide_LanguageSelected");
    }

    public static void SetSoundMuted(string soundMuted)
    {
        // This key uses a lower-case name after the prefix. Changing its spelling or case would
        // orphan mute settings already saved on players' devices.
        PlayerPrefs.SetString("MountainRide_soundMuted", soundMuted);
    }
    public static string GetSoundMuted()
    {
        return PlayerPrefs.GetString("MountainRide_soundMuted");
    }

    public static void SetMusicMuted(string musicMuted)
    {
        PlayerPrefs.SetString("MountainRide_musicMuted", musicMuted);
    }
    public static string GetMusicMuted()
    {
        return PlayerPrefs.GetString("MountainRide_musicMuted");
    }

    public static void SetLevelCrossed(int levelCrossed)
    {
        PlayerPrefs.SetInt("MountainRide_levelCrossed", levelCrossed);
    }
    public static int GetLevelCrossed()
    {
        // Reads 0 when no level has been stored, so a fresh install has level index 0 as its
        // highest crossed level.
        return PlayerPrefs.GetInt("MountainRide_levelCrossed");
    }

}
