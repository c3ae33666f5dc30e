/*
 * Wraps Google Play Games services for leaderboards and achievements as a singleton. Awake loads
 * cached best scores from PlayerPrefs into innerLeaderboards, subscribes handlers to GPGManager
 * events, and starts sign-in unless an earlier failure set the persisted skip flag. Start then
 * requests all-time scores for every configured leaderboard. OnLoadScoreSucceeded keeps each
 * result's top score, caps it and caches it, so the indexer returns saved text even offline. Score
 * submits and achievement unlocks are dropped when not signed in, while showing leaderboards or
 * achievements falls back to starting sign-in.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GooglePlayServicesController : SingletonBehaviour<GooglePlayServicesController>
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
            // Persisted so the choice holds across launches; Awake reads it back.
            PlayerPrefs.SetInt("GPGDontAuthenticate", value ? 1 : 0);
        }
    }

    private bool userTriedToAuthenticate;
    private Dictionary<string, string> innerLeaderboards = new Dictionary<string, string>();
    public string this[PluginsConfiguration.Leaderboards leaderboard]
    {
        get
        {
            // none has no mapping, so it gets the same placeholder text as an uncached board
            // instead of throwing.
            if(leaderboard == PluginsConfiguration.Leaderboards.none)
                return "N/A";
            return innerLeaderboards[PluginsConfiguration.googleLeaderboards[leaderboard]];
        }
    }

    void Awake()
    {
        foreach(string str in PluginsConfiguration.googleLeaderboards.Values)
        {
            // Add throws if two enum values map to the same id. Boards with no saved score read
            // "N/A" until a load succeeds.
            innerLeaderboards.Add(str, PlayerPrefs.GetString("GPGLeaderboard_" + str, "N/A"));
        }
        PlayGameServices.enableDebugLog(showDebug);
        // Assigned through the field so the setter does not write back the value just read from
        // PlayerPrefs.
        _dontAuthenticateOnStart = 
            PlayerPrefs.GetInt("GPGDontAuthenticate", 0) != 0;
        
        GPGManager.authenticationFailedEvent += OnAuthenticationFailedEvent;
        GPGManager.authenticationSucceededEvent += OnAuthenticationSucceededEvent;
        GPGManager.userSignedOutEvent += OnUserSignedOut;

        GPGManager.submitScoreFailedEvent += OnSubmitScoreFailed;
        GPGManager.submitScoreSucceededEvent += OnSubmitScoreSucceeded;
        GPGManager.loadScoresSucceededEvent += OnLoadScoreSucceeded;
        GPGManager.loadScoresFailedEvent += OnLoadScoreFailed;
        // A failed sign-in sets the skip flag, so later launches stop signing in automatically
        // until a user-started sign-in succeeds.
        if(!dontAuthenticateOnStart && !PlayGameServices.isSignedIn())
        {
            authenticating = true;
            PlayGameServices.authenticate();
        }
    }

    void Start()
    {
        RefrashLeaderBoardsData();
    }

    public void Authenticate()
    {
        // Marks the attempt as user-started, so a success clears the persisted skip flag.
        userTriedToAuthenticate = true;
        // Avoids a second authenticate call while one is still pending.
        if(!authenticating)
        {
            authenticating = true;
            PlayGameServices.authenticate();
        }
    }

    public void SaveLeadboard(PluginsConfiguration.Leaderboards leaderboard, int score)
    {
        // Unmapped leaderboards are ignored without any call.
        if(!PluginsConfiguration.googleLeaderboards.ContainsKey(leaderboard))
            return;
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.submitScore(PluginsConfiguration.googleLeaderboards[leaderboard], score);
        }
    }

    public void ShowLeaderboards()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
        else
        {
            Authenticate();
        }
    }

    public void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else
        {
            Authenticate();
        }
    }

    public void RefrashLeaderBoardsData()
    {
        foreach (string str in PluginsConfiguration.googleLeaderboards.Values)
        {
            // Each request answers through OnLoadScoreSucceeded or OnLoadScoreFailed.
            PlayGameServices.loadScoresForLeaderboard(str, GPGLeaderboardTimeScope.AllTime, false, false);
        }
    }

    public void UnlockAchievement(PluginsConfiguration.Achievements achievement)
    {
        if(!PluginsConfiguration.googleAchievements.ContainsKey(achievement))
            return;
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.unlockAchievement(PluginsConfiguration.googleAchievements[achievement], true);
        }
    }

    #region Event handlers

    // called when user is signed in
    void OnAuthenticationSucceededEvent(string userId)
    {
        if(showDebug)
            Debug.Log("GPG Authentication succeeded");
        loggedIn = true;
        authenticating = false;
        // Only a sign-in the user asked for clears the skip flag; the automatic one in Awake runs
        // only when the flag is already clear.
        if(userTriedToAuthenticate)
        {
            dontAuthenticateOnStart = false;
            userTriedToAuthenticate = false;
        }
    }

    // called if there was an error while signing in or fully authenticating the user
    void OnAuthenticationFailedEvent(string error)
    {
        if(showDebug)
            Debug.Log("GPG Authentication Failed: " + error);
        authenticating = false;
        // Any failure, automatic or user-started, turns off automatic sign-in on future launches.
        dontAuthenticateOnStart = true;
    }

    // called when user is signed out
    void OnUserSignedOut()
    {
        if(showDebug)
            Debug.Log("GPG user signed out");
        loggedIn = false;
    }

    // Error callback for the submitScore method
    void OnSubmitScoreFailed(string leaderboardId, string error)
    {
        if(showDebug)
            Debug.Log("GPG submitScore error for leaderboard " + leaderboardId + ": " + error);
    }


    // score reporting successfull
    void OnSubmitScoreSucceeded(string leaderboardId, System.Object scoreReport)
    {
        if(showDebug)
            Debug.Log("GPG submitScore succedded");
    }

    void OnLoadScoreFailed(string leaderboardId, string error)
    {
        if(showDebug)
            Debug.Log("GPG loadeScore failed for " + leaderboardId + ": " + error);
    }

    void OnLoadScoreSucceeded(List<GPGScore> scores)
    {
        // Picks the highest score in the batch; FirstOrDefault gives null for an empty list, which
        // leaves the cache untouched.
        GPGScore max = scores.OrderByDescending(i => i.value).FirstOrDefault();
        if(max != null)
        {
            string saveValue = string.Empty;
            // Scores above the cap are stored as the cap: 8000000 becomes "7096239", while 5000
            // stays "5000".
            if(max.value > 7096239)   //crazy big value
                saveValue = "7096239"; //crazy big value
            else
                saveValue = max.value.ToString();
            // Indexer assignment adds the id if it is absent, so an unexpected id does not throw
            // here.
            innerLeaderboards[max.leaderboardId] = saveValue;
            // Uses the same key prefix that Awake reads, so the value returns on the next launch.
            PlayerPrefs.SetString("GPGLeaderboard_" + max.leaderboardId, saveValue);
        }
    }

    #endregion
}
