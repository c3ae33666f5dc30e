using UnityEngine;

/// <summary>
/// The player's flags and counters, kept in PlayerPrefs; the gameplays since start-up are counted
/// for this run only.
/// </summary>
public class GameSettings
{
    public static bool IS_PAID_USER
    {
        get { return PlayerPrefsX.GetBool("IS_PAID_USER", false); }
        set { PlayerPrefsX.SetBool("IS_PAID_USER", value); }
    }

    public static bool IS_HIGH_MONETIZATION_USER
    {
        get { return PlayerPrefsX.GetBool("IS_HIGH_MONETIZATION_USER", false); }
        set { PlayerPrefsX.SetBool("IS_HIGH_MONETIZATION_USER", value); }
    }

    public static bool SHOW_MOREGAMES_ON_EXIT
    {
        get { return PlayerPrefsX.GetBool("SHOW_MOREGAMES_ON_EXIT", true); }
    }

    public static bool SHOW_MOREGAMES_AFTER_GAMEPLAY
    {
        get { return PlayerPrefsX.GetBool("SHOW_MOREGAMES_AFTER_GAMEPLAY", true); }
    }

    static bool sessionCounted = false;

    /// <summary>
    /// Counts this run as one more session; the game's start calls it, later calls do nothing.
    /// </summary>
    public static void CountSession()
    {
        if (!sessionCounted)
        {
            sessionCounted = true;
            PlayerPrefs.SetInt("NUMBER_OF_SESSIONS", NUMBER_OF_SESSIONS + 1);
        }
    }

    public static int NUMBER_OF_SESSIONS
    {
        get { return PlayerPrefs.GetInt("NUMBER_OF_SESSIONS", 0); }
    }

    public static int NUMBER_OF_TOTAL_GAMEPLAYS
    {
        get { return PlayerPrefs.GetInt("NUMBER_OF_TOTAL_GAMEPLAYS", 0); }
    }

    public static int NUMBER_OF_GAMEPLAYS_SINCE_STARTUP = 0;
}
