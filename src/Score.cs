/*
 * Static store for the player's cash and an overall score. Cash is read from prefs on its first
 * access, and each assignment writes it back and raises a cash-update event. While isDirty is
 * true, the score getter sums the top leaderboard score of every level in seasons that are neither
 * tutorial nor without a leaderboard.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    private static int _cash;
    private static bool cash_loaded;
    public static int cash
    {
        get
        {
            if (!cash_loaded)
            {
                Load();
            }
            return _cash;
        }
        set
        {
            _cash = value;
            PlayerPrefs.SetInt("cash", _cash);
            EventDispatcherMainMenu.UpdateCash();
        }
    }

    private static void Load()
    {
        // A new player starts with 1000.
        _cash = PlayerPrefs.GetInt("cash", 1000);

        string fixCash = PlayerPrefs.GetString("fixDPack", "unfixed");

        // One-time grant: paid users holding under 5000 get 200000 added, and the flag is set
        // either way so the check never runs again.
        if (fixCash == "unfixed")
        {
            if (_cash < 5000 && GameSettings.IS_PAID_USER)
            {
                _cash += 200000;
                PlayerPrefs.SetInt("cash", _cash);
            }

            PlayerPrefs.SetString("fixDPack", "fixed");
        }

        cash_loaded = true;
    }
    
    private static int _score;
    public static bool isDirty = true;
    public static int score
    {
        get 
        {
            if (!isDirty)
            {
                return _score;
            }
            else
            {
                int tempScore = 0;

                foreach (var season in LevelsManager.Instance.seasons)
                {
                    if (season.tutorial)
                    {
                        continue;
                    }

                    if (season.leaderboard == PluginsConfiguration.Leaderboards.none)
                    {
                        continue;
                    }

                    foreach (var level in season.levels)
                    {
                        tempScore += LeaderBoards.Instance.TopScoreForLevel(level);
                    }
                }
                
                _score = tempScore;
                
                return _score;
            }
        }
    }
}
