/*
 * Keeps the seasons and the level being played; Awake points every season's levels back to their
 * season, which Level.Available then reads.
 */
using System.Collections.Generic;

public class LevelsManager : SingletonBehaviour<LevelsManager>
{
    public List<Season> seasons = new List<Season>();
    public Level currentLevel;

    public static Level CurrentLevel
    {
        get { return Instance.currentLevel; }
    }

    void Awake()
    {
        foreach (Season season in seasons)
        {
            foreach (Level level in season.levels)
            {
                level.season = season;
            }
        }
    }
}
