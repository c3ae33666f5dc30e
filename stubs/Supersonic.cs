// Stand-in for the Supersonic ads plug-in (not the SDK): inits succeed, loads are filled at once and
// shown ads close at once, raising the events the real plug-in raises; each call is logged.
// Test-only hook (never called by the game): Supersonic.SetTestClosesEarly(bool early) - true
// makes the player close a rewarded video before the reward (only onRVDidCloseEvent is raised).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Supersonic
{
	static bool closesEarly;

	public static int interstitialsShown { get; private set; }

	public static void SetTestClosesEarly(bool early) { closesEarly = early; }

	public static void init() { Debug.Log("Supersonic: init"); }

	public static void initRewardedVideo(string appId, string userId)
	{
		Debug.Log("Supersonic: init rewarded video " + appId);
		SupersonicEvents.RVInitSuccess(new Dictionary<string, object> { { "numOfAdUnits", 1 } });
	}

	public static void showRewardedVideo()
	{
		Debug.Log("Supersonic: show rewarded video" + (closesEarly ? " (closed early)" : ""));
		if (!closesEarly) SupersonicEvents.RVCredited(1);
		SupersonicEvents.RVClosed();
	}

	public static void initInterstitial(string appId, string userId)
	{
		Debug.Log("Supersonic: init interstitial " + appId);
		SupersonicEvents.ISInitSuccess();
	}

	public static void loadInterstitial()
	{
		Debug.Log("Supersonic: load interstitial");
		SupersonicEvents.ISLoaded();
	}

	public static void showInterstitial()
	{
		Debug.Log("Supersonic: show interstitial");
		interstitialsShown++;
		SupersonicEvents.ISClosed();
	}
}

public static class SupersonicEvents
{
	public static event Action<Dictionary<string, object>> onRVInitSuccessEvent;
	public static event Action<string> onRVInitFailEvent;
	public static event Action<int> onRVAdCreditedEvent;
	public static event Action onRVNoMoreOffersEvent;
	public static event Action onRVDidCloseEvent;
	public static event Action<string> onRVShowFailEvent;
	public static event Action onISInitSuccessEvent;
	public static event Action<string> onISInitFailEvent;
	public static event Action onISLoadedEvent;
	public static event Action<string> onISLoadedFailEvent;
	public static event Action onISDidCloseEvent;

	internal static void RVInitSuccess(Dictionary<string, object> info) { if (onRVInitSuccessEvent != null) onRVInitSuccessEvent(info); }
	internal static void RVCredited(int reward) { if (onRVAdCreditedEvent != null) onRVAdCreditedEvent(reward); }
	internal static void RVClosed() { if (onRVDidCloseEvent != null) onRVDidCloseEvent(); }
	internal static void ISInitSuccess() { if (onISInitSuccessEvent != null) onISInitSuccessEvent(); }
	internal static void ISLoaded() { if (onISLoadedEvent != null) onISLoadedEvent(); }
	internal static void ISClosed() { if (onISDidCloseEvent != null) onISDidCloseEvent(); }
}
