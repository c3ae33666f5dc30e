using UnityEngine;

/// <summary>
/// Gameplay time: the time shifts the player has, the extra time of pick-ups, and what the store
/// sells for them (a permanent multiplier, unlimited time shift), kept in PlayerPrefs.
/// </summary>
public class TimeControler : MonoBehaviour
{
    // Seconds that an extra time pick-up adds.
    public static float extraTime = 5f;
    // Gameplay seconds left.
    public static float gameplayTime = 0f;

    public static float pernamentMultiplayer
    {
        get { return PlayerPrefs.GetFloat("pernamentMultiplayer", 1f); }
    }

    /// <summary>
    /// Keeps the larger of the bought multiplier and the one the player has.
    /// </summary>
    public static void BuyPernamentMultiplayer(float multiplayer)
    {
        if (multiplayer > pernamentMultiplayer)
        {
            PlayerPrefs.SetFloat("pernamentMultiplayer", multiplayer);
        }
    }

    public static bool unlimited_time_shift
    {
        set { PlayerPrefsX.SetBool("unlimited_time_shift", value); }
    }

    public static int timeShift
    {
        get { return PlayerPrefs.GetInt("timeShift", 10); }
    }

    /// <summary>
    /// A pick-up gives its extra time; with multiplied set, times the permanent multiplier.
    /// </summary>
    public static void ConsumeExtraTime(bool multiplied)
    {
        gameplayTime += multiplied ? extraTime * pernamentMultiplayer : extraTime;
    }
}
