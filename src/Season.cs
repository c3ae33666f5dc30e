using System;
using System.Collections.Generic;

[Serializable]
public class Season
{
    public string name;
    public bool tutorial;
    public PluginsConfiguration.Leaderboards leaderboard;
    public List<Level> levels = new List<Level>();
    // Total score that unlocks the season.
    public int scoreToUnlock;

    /// <summary>
    /// Bought with the diamond pack: every season is unlocked without the score.
    /// </summary>
    public static bool ExtraFeeForUnlock
    {
        get { return PlayerPrefsX.GetBool("ExtraFeeForUnlock", false); }
        set { PlayerPrefsX.SetBool("ExtraFeeForUnlock", value); }
    }

    public bool Unlocked
    {
        get { return ExtraFeeForUnlock || Score.score >= scoreToUnlock; }
    }

    /// <summary>
    /// True once a season that needs a score is unlocked, until the player was told of it.
    /// </summary>
    public bool NewQualification
    {
        get { return scoreToUnlock > 0 && Unlocked && !PlayerPrefsX.GetBool("qualification_" + name, false); }
    }

    public void ConsumeNotification_Qualification()
    {
        PlayerPrefsX.SetBool("qualification_" + name, true);
    }
}
