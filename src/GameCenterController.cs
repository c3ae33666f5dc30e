/*
 * Exposes a singleton for leaderboards and achievements with authentication flags and a cache of
 * leaderboard score text. The indexer maps a leaderboard enum through
 * PluginsConfiguration.gameCenterLeaderboards to an id, then reads that id from innerLeaderboards.
 * Start calls RefrashLeaderBoardsData once when the object starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenterController : SingletonBehaviour<GameCenterController>
{
    public bool showDebug;
    private bool allowAuthentication;
    private bool loggedIn;
    private bool authenticating;

    private bool _dontAuthenticateOnStart;
    private bool dontAuthenticateOnStart
    {
        get{ return _dontAuthenticateOnStart; }
        set
        {
            _dontAuthenticateOnStart = value;
            // Persisted so the choice survives restarts; 1 means skip sign-in at start.
            PlayerPrefs.SetInt("GameCenterDontAuthenticate", value ? 1 : 0);
        }
    }

    private bool userTriedToAuthenticate;
    private Dictionary<string, string> innerLeaderboards = new Dictionary<string, string>();
    public string this[PluginsConfiguration.Leaderboards leaderboard]
    {
        get
        {
            // Throws if the enum has no mapping or the id was never added to innerLeaderboards.
            return innerLeaderboards[PluginsConfiguration.gameCenterLeaderboards[leaderboard]];
        }
    }

    void Awake()
    {
        
    }
    void Start()
    {
        RefrashLeaderBoardsData();
    }

    public void Authenticate()
    {
        
    }

    public void SaveLeadboard(PluginsConfiguration.Leaderboards leaderboard, int score)
    {
        
    }

    public void ShowLeaderboards()
    {
        
    }

    public void UnlockAchievement(PluginsConfiguration.Achievements achievement)
    {
        
    }

    public void ShowAchievements()
    {
        
    }

    public void RefrashLeaderBoardsData()
    {
        
    }
}
