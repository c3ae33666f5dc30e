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
        set { PlayerPrefsX.SetBool("SHOW_MOREGAMES_ON_EXIT", value); }
    }

    public static bool SHOW_MOREGAMES_AFTER_GAMEPLAY
    {
        get { return PlayerPrefsX.GetBool("SHOW_MOREGAMES_AFTER_GAMEPLAY", true); }
        set { PlayerPrefsX.SetBool("SHOW_MOREGAMES_AFTER_GAMEPLAY", value); }
    }

    static bool sessionCounted = false;

    /// <summary>
    /// The first read of a run counts that run as one more session.
    /// </summary>
    public static int NUMBER_OF_SESSIONS
    {
        get
        {
            if (!sessionCounted)
            {
                sessionCounted = true;
                PlayerPrefs.SetInt("NUMBER_OF_SESSIONS", PlayerPrefs.GetInt("NUMBER_OF_SESSIONS", 0) + 1);
            }
            return PlayerPrefs.GetInt("NUMBER_OF_SESSIONS", 0);
        }
    }

    public static int NUMBER_OF_TOTAL_GAMEPLAYS
    {
        get { return PlayerPrefs.GetInt("NUMBER_OF_TOTAL_GAMEPLAYS", 0); }
        set { PlayerPrefs.SetInt("NUMBER_OF_TOTAL_GAMEPLAYS", value); }
    }

    public static int NUMBER_OF_GAMEPLAYS_SINCE_STARTUP = 0;
}
