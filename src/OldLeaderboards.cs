/*
 * Inicialize rebuilds the static totals on every call from the PlayerPrefs OldTopScore_ value of
 * each level, keeping one sum per season that is neither a tutorial nor without a leaderboard.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scores kept by the game's earlier leaderboards, summed for each season that counts.
/// </summary>
public class OldLeaderboards
{
    public static bool haveOldScores = false;
    public static List<int> TotalScoresForSeasons = new List<int>();
    public static int TotalScore = 0;

    public static void Inicialize()
    {
        TotalScoresForSeasons = new List<int>();
        TotalScore = 0;

        foreach (Season season in LevelsManager.Instance.seasons)
        {
            if (season.tutorial || season.leaderboard == PluginsConfiguration.Leaderboards.none)
            {
                continue;
            }

            int seasonScore = 0;
            foreach (Level level in season.levels)
            {
                seasonScore += PlayerPrefs.GetInt("OldTopScore_" + level.id, 0);
            }
            // Entries follow the counted seasons only, so index i is not the i-th season once any
            // season is skipped.
            TotalScoresForSeasons.Add(seasonScore);
            TotalScore += seasonScore;
        }

        haveOldScores = TotalScore > 0;
    }
}
