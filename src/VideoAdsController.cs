using System;

/// <summary>
/// Where the rewarded videos end: watched to the end, or failed or closed early.
/// </summary>
public class VideoAdsController : SingletonBehaviour<VideoAdsController>
{
    public Action OnVideoWatched = delegate { };
    public Action OnVideoFailed = delegate { };

    public static bool IsAnyVideoAvailable
    {
        get { return SupersonicController.Instance.videoReady; }
    }

    public void CallVideoAddWatched()
    {
        OnVideoWatched();
    }

    public void CallVideoAdFailed()
    {
        OnVideoFailed();
    }
}
