/*
 * Drives the Supersonic ad SDK for rewarded videos and interstitials, with AdMob as the
 * interstitial fallback. Awake initializes the SDK, and Start chooses each ad type's app ID from
 * remote-config flags in ResourcesData. SDK events, handled only while the component is enabled,
 * set the videoReady, interstitialReady and interstitialsNotAvailable flags that ShowVideoAd and
 * ShowAd check. Rewarded-video outcomes are passed on to VideoAdsController.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupersonicController : SingletonBehaviour<SupersonicController>
{
    public bool videoReady;
    public bool showDebug = true;
    bool interstitialsNotAvailable = false;
    bool interstitialReady = false;
    /// <summary>
    /// Set when the reward is credited and read when the video closes, so a close after a credited
    /// reward is not reported as a failure.
    /// </summary>
    bool rewardVideoWatched;

    void Awake()
    {
        Supersonic.init();
    }

    void Start()
    {
        // Each ad type picks between two configured app IDs by its own flag, and the device's
        // unique identifier is passed with both.
        if (ResourcesData.fallbackToInd.value)
        {
            Supersonic.initRewardedVideo(PluginsConfiguration.SupersonicOBNETECAndroidAppId, SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            Supersonic.initRewardedVideo(PluginsConfiguration.SupersonicAndroidAppID, SystemInfo.deviceUniqueIdentifier);

        }

        if (ResourcesData.obnetecInterstitials.value)
        {
            Debug.Log("adin interstitials");

            Supersonic.initInterstitial(PluginsConfiguration.SupersonicOBNETECAndroidAppId, SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            Debug.Log("martin interstitials");

            Supersonic.initInterstitial(PluginsConfiguration.SupersonicAndroidAppID, SystemInfo.deviceUniqueIdentifier);
        }
    }

    public void ShowVideoAd()
    {
        if (videoReady)
        {
            Supersonic.showRewardedVideo();
        }
    }

    public void ShowAd()
    {
        // Paid users never see an interstitial from either network.
        if(GameSettings.IS_PAID_USER)
        {
            return;
        }

        // When Supersonic has no interstitial, AdMob is used only if the first character of the
        // intersitialsOrder setting is 's'; any other first character shows nothing.
        if (interstitialsNotAvailable || !interstitialReady)
        {
            if (ResourcesData.intersitialsOrder.value.ToCharArray()[0] == 's')
            {
                AdMobController.Instance.ShowAd();
            }
        }
        else if (interstitialReady)
        {
            Supersonic.showInterstitial();
        }
    }

    void OnEnable()
    {
        // Handlers are attached here and detached in OnDisable, so SDK events raised while the
        // component is disabled do not update the flags.
        SupersonicEvents.onRVInitSuccessEvent += OnRewardVideoInitSuccess;
        SupersonicEvents.onRVInitFailEvent += OnRewardVideoInitFailed;
        SupersonicEvents.onRVAdCreditedEvent += OnRewardVideoWatched;
        SupersonicEvents.onRVNoMoreOffersEvent += OnRewardVideoNoMoreOffers;
        SupersonicEvents.onRVDidCloseEvent += OnRewardVideoClose;
        SupersonicEvents.onRVShowFailEvent += OnRewardVideoShowFailed;

        SupersonicEvents.onISInitSuccessEvent += OnInterstitialInitSuccess;
        SupersonicEvents.onISInitFailEvent += OnInterstitialInitFailed;
        SupersonicEvents.onISLoadedEvent += OnInterstitialLoaded;
        SupersonicEvents.onISLoadedFailEvent += OnInterstitialFaileToLoad;
        SupersonicEvents.onISDidCloseEvent += OnInterstitialClose;
    }

    void OnDisable()
    {
        SupersonicEvents.onRVInitSuccessEvent -= OnRewardVideoInitSuccess;
        SupersonicEvents.onRVInitFailEvent -= OnRewardVideoInitFailed;
        SupersonicEvents.onRVAdCreditedEvent -= OnRewardVideoWatched;
        SupersonicEvents.onRVNoMoreOffersEvent -= OnRewardVideoNoMoreOffers;
        SupersonicEvents.onRVDidCloseEvent -= OnRewardVideoClose;
        SupersonicEvents.onRVShowFailEvent -= OnRewardVideoShowFailed;

        SupersonicEvents.onISInitSuccessEvent -= OnInterstitialInitSuccess;
        SupersonicEvents.onISInitFailEvent -= OnInterstitialInitFailed;
        SupersonicEvents.onISLoadedEvent -= OnInterstitialLoaded;
        SupersonicEvents.onISLoadedFailEvent -= OnInterstitialFaileToLoad;
        SupersonicEvents.onISDidCloseEvent -= OnInterstitialClose;
    }

    void OnRewardVideoInitSuccess(Dictionary<string, object> dict)
    {
        if (showDebug)
        {
            // Only with showDebug on is the numOfAdUnits entry read, and the dictionary indexer
            // throws if the SDK leaves it out.
            Debug.Log("Supersonic: reward video init succeeded. Available videos: " + dict["numOfAdUnits"]);
        }
        videoReady = true;
    }

    void OnRewardVideoInitFailed(string error)
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: reward video init failed. " + error);
        }
    }

    void OnRewardVideoWatched(int reward)
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: reward video watched");
        }
        rewardVideoWatched = true;
        VideoAdsController.Instance.CallVideoAddWatched();
    }

    void OnRewardVideoNoMoreOffers()
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: no more reward video offers.");
        }
        // Cleared when the SDK reports no more offers; within this class only a later init success
        // sets it true again.
        videoReady = false;
    }

    void OnRewardVideoClose()
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: video closed");
        }

        if (rewardVideoWatched)
        {
            rewardVideoWatched = false;
        }
        else
        {
            // A close with no credit before it counts as a failed view for VideoAdsController.
            VideoAdsController.Instance.CallVideoAdFailed();
        }
    }

    void OnRewardVideoShowFailed(string error)
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: video show failed. " + error);
        }
        rewardVideoWatched = false;
        // Resets the credit flag and reports failure at once; if a close event without a credit
        // also follows, CallVideoAdFailed runs a second time.
        VideoAdsController.Instance.CallVideoAdFailed();
    }

    void OnInterstitialInitSuccess()
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: Interstitial init success.");
        }

        Supersonic.loadInterstitial();
    }

    void OnInterstitialInitFailed(string error)
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: Interstitial init failed. " + error);
        }

        interstitialsNotAvailable = true;
        // Marks Supersonic interstitials unavailable for the session and preloads AdMob so that
        // ShowAd's fallback can use it.
        AdMobController.Instance.PreloadInterstitial();
    }

    void OnInterstitialLoaded()
    {
        if(showDebug)
        {
            Debug.Log("Supersonic: Interstitial loaded.");
        }
        interstitialReady = true;
    }

    void OnInterstitialFaileToLoad(string error)
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: Interstitial failed to load. " + error);
        }
        // Preloads AdMob but does not retry Supersonic; this class requests the next Supersonic
        // load only after an interstitial closes.
        AdMobController.Instance.PreloadInterstitial();
        interstitialReady = false;
    }

    void OnInterstitialClose()
    {
        if (showDebug)
        {
            Debug.Log("Supersonic: Interstitial closed.");
        }
        interstitialReady = false;
        // Clearing the flag and then requesting a new load means ShowAd takes the fallback path
        // until OnInterstitialLoaded fires again.
        Supersonic.loadInterstitial();
    }
}
