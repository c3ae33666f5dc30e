/*
 * Shows AdMob interstitials to non-paying users. Awake subscribes to the plugin's load and screen
 * events, Start may preload, and ShowAd either displays a ready ad, hands over to Supersonic, or
 * starts a load. The preloading flag is set by PreloadInterstitial and cleared by both load
 * callbacks, so only one request is in flight at a time. Every presented interstitial immediately
 * requests the next one.
 */
using UnityEngine;

public class AdMobController : SingletonBehaviour<AdMobController>
{
	public bool showDebug;
	
	private bool preloading;
	private bool showAfterLoad;

	void Awake()
	{
		// Paid users get no subscriptions, so no handler below ever runs for them.
		if(GameSettings.IS_PAID_USER) return;
		
		AdMob.interstitialFailedToReceiveAdEvent += AdMob_interstitialFailedToReceiveAdEvent;
		AdMob.interstitialReceivedAdEvent += AdMob_interstitialReceivedAdEvent;

		AdMobAndroidManager.dismissingScreenEvent += () =>
		{
			if (showDebug)
				Debug.Log("AdMob: Screen dissmissed");
		};

		AdMobAndroidManager.interstitialPresentingScreenEvent += () =>
		{
			if (showDebug)
				Debug.Log("AdMob: presenting screen.");
			PreloadInterstitial();
		};
	}
	
	void Start()
	{
		if(GameSettings.IS_PAID_USER) return;

		// The order string must be non-empty; a leading 'a' puts AdMob first, so it preloads at
		// startup.
		char[] order = ResourcesData.intersitialsOrder.value.ToCharArray();

		if (order[0] == 'a')
		{
			PreloadInterstitial ();
		}
	}
	
	void AdMob_interstitialFailedToReceiveAdEvent (string error)
	{
		preloading = false;
		if (showDebug)
			Debug.Log ("AdMob: failed to receive ad: " + error);
	}
	
	void AdMob_interstitialReceivedAdEvent ()
	{
		preloading = false;
		if (showDebug)
			Debug.Log ("AdMob: intersitital received");

		if (showAfterLoad)
		{
			showAfterLoad = false;
			AdMob.displayInterstital ();
		}
	}

	public void PreloadInterstitial()
	{
		if (showDebug)
			Debug.Log ("Admob: requesting interstitial");

		// No request is made while an ad is already loaded or one is still pending.
		if (!AdMob.isInterstitalReady () && !preloading)
		{
			preloading = true;

			if (ResourcesData.obnetecInterstitials.value)
			{
				AdMob.requestInterstital(PluginsConfiguration.adMobAndroidOBNETECInterstitialId, PluginsConfiguration.adMobIOSAINDInterstitialId);
			}

			else
			{
				AdMob.requestInterstital(PluginsConfiguration.adMobAndroidInterstitialId, PluginsConfiguration.adMobIOSInterstitialId);
			}
		}
	}

	public void ShowAd()
	{
		if (GameSettings.IS_PAID_USER) return;

		if (showDebug)
			Debug.Log ("AdMob: try to show interstitial");

		if (AdMob.isInterstitalReady ())
		{
			AdMob.displayInterstital ();
			showAfterLoad = false;
		}
		
		else
		{
			// Nothing is ready here: with 'a' first, Supersonic shows instead; otherwise no ad
			// shows now and a load starts for the next call.
			char[] order = ResourcesData.intersitialsOrder.value.ToCharArray();

			if (order[0] == 'a')
			{
				SupersonicController.Instance.ShowAd();
			}

			else
			{
				showAfterLoad = false;

				PreloadInterstitial();
			}
		}
	}
}
