// Stand-in for the Play Games Services plug-in (not the SDK): sign-in succeeds with a local player,
// submitted scores are kept in memory (best per leaderboard) and answer score loads; each call is
// logged and raises the GPGManager event the real plug-in raises.
// Test-only hook (never called by the game): PlayGameServices.SetTestDeclinesSignIn(bool decline)
// - true makes the player decline sign-in (authenticationFailedEvent is raised).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope { AllTime }

public class GPGScore
{
	public string leaderboardId;
	public long value;
}

public static class PlayGameServices
{
	const string LocalPlayerId = "local-player";
	static bool signedIn;
	static bool declines;
	static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public static void SetTestDeclinesSignIn(bool decline) { declines = decline; }

	public static void enableDebugLog(bool enable) { Debug.Log("GPG: debug log " + enable); }

	public static bool isSignedIn() { return signedIn; }

	public static void authenticate()
	{
		Debug.Log("GPG: authenticate" + (declines ? " (declined)" : ""));
		if (declines) { GPGManager.AuthenticationFailed("Sign-in declined by player"); return; }
		signedIn = true;
		GPGManager.AuthenticationSucceeded(LocalPlayerId);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Debug.Log("GPG: submit score " + score + " to " + leaderboardId);
		if (!signedIn) { GPGManager.SubmitScoreFailed(leaderboardId, "Not signed in"); return; }
		long kept;
		if (!scores.TryGetValue(leaderboardId, out kept) || score > kept) scores[leaderboardId] = score;
		GPGManager.SubmitScoreSucceeded(leaderboardId, new GPGScore { leaderboardId = leaderboardId, value = score });
	}

	/// <summary>
	/// Ignores timeScope, friendsOnly and centered and answers at most the one kept local score,
	/// unlike the real plug-in, which loads the leaderboard's scores from the service.
	/// </summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool friendsOnly, bool centered)
	{
		Debug.Log("GPG: load scores of " + leaderboardId);
		var list = new List<GPGScore>();
		long kept;
		if (scores.TryGetValue(leaderboardId, out kept))
			list.Add(new GPGScore { leaderboardId = leaderboardId, value = kept });
		GPGManager.LoadScoresSucceeded(list);
	}

	/// <summary>
	/// Only logs; the real plug-in opens the Play Games leaderboard screen.
	/// </summary>
	public static void showLeaderboards() { Debug.Log("GPG: show leaderboards"); }

	public static void showAchievements() { Debug.Log("GPG: show achievements"); }

	/// <summary>
	/// Only logs; no achievement is recorded or unlocked, unlike the real plug-in.
	/// </summary>
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Debug.Log("GPG: unlock achievement " + achievementId);
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action<string, object> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;

	internal static void AuthenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
	internal static void AuthenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
	internal static void SubmitScoreSucceeded(string id, object report) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, report); }
	internal static void SubmitScoreFailed(string id, string error) { if (submitScoreFailedEvent != null) submitScoreFailedEvent(id, error); }
	internal static void LoadScoresSucceeded(List<GPGScore> scores) { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); }
}
