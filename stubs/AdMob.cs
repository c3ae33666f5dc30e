// Stand-in for the AdMob plug-in (not the SDK): an interstitial request is filled at once and a
// shown interstitial closes at once, raising the events the real plug-in raises; each call is logged.
// Test-only hook (never called by the game): AdMob.SetTestFill(bool fill) - false makes requests fail.
using System;
using UnityEngine;

public static class AdMob
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	static bool ready;
	static bool fills = true;

	public static int interstitialsShown { get; private set; }

	public static void SetTestFill(bool fill) { fills = fill; }

	public static void requestInterstital(string androidId, string iosId)
	{
		Debug.Log("AdMob: request interstitial " + androidId);
		if (!fills)
		{
			if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent("No fill");
			return;
		}
		ready = true;
		if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent();
	}

	public static bool isInterstitalReady() { return ready; }

	public static void displayInterstital()
	{
		Debug.Log("AdMob: display interstitial" + (ready ? "" : " (none ready)"));
		if (!ready) return;
		ready = false;
		interstitialsShown++;
		AdMobAndroidManager.RaisePresenting();
		AdMobAndroidManager.RaiseDismissing();
	}
}

public static class AdMobAndroidManager
{
	public static event Action interstitialPresentingScreenEvent;
	public static event Action dismissingScreenEvent;

	internal static void RaisePresenting() { if (interstitialPresentingScreenEvent != null) interstitialPresentingScreenEvent(); }
	internal static void RaiseDismissing() { if (dismissingScreenEvent != null) dismissingScreenEvent(); }
}
