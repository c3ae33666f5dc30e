/*
 * Starts a Flurry Android session with the configured id when the component wakes.
 */
using UnityEngine;

public class FlurryController : SingletonBehaviour<FlurryController>
{
	void Awake()
	{
		FlurryAndroid.onStartSession (PluginsConfiguration.flurryAndroidId);
	}
}
