using UnityEngine;

/// <summary>
/// The player's best scores, kept for each level.
/// </summary>
public class LeaderBoards : SingletonBehaviour<LeaderBoards>
{
    public int TopScoreForLevel(Level level)
    {
        return PlayerPrefs.GetInt("TopScore_" + level.id, 0);
    }
}
