// Stand-in for the Flurry analytics plug-in (not the SDK): starting a session only logs it and
// keeps a flag; nothing is sent anywhere.
using UnityEngine;

public static class FlurryAndroid
{
	public static bool sessionStarted { get; private set; }

	public static void onStartSession(string apiKey)
	{
		sessionStarted = true;
		Debug.Log("Flurry: session started");
	}
}
