// Stand-in for the ad network's manager (CMPAdmobManager). A requested rewarded video loads at once;
// showing it uses it up and rewards; reports are printed instead of sent.
using System;

public class CMPAdmobManager
{
    bool _videoLoaded;

    public static CMPAdmobManager Instance { get; private set; }

    public static CMPAdmobManager NewAndInitialize()
    {
        Instance = new CMPAdmobManager();
        return Instance;
    }

    // Videos load at once, so none is ever still loading.
    public bool IsRewardBasedVideoAdLoading
    {
        get { return false; }
    }

    public bool IsRewardedVideoReady()
    {
        return _videoLoaded;
    }

    public void RequestRewardedVideoAd()
    {
        _videoLoaded = true;
    }

    public void ShowRewardedVideoAd(Action onRewarded)
    {
        if (!_videoLoaded)
            return;
        _videoLoaded = false;
        onRewarded();
    }

    public void ReportAdmobAdData(string scene, int adType, int action, int error, bool ready, int value, bool shown, string reward)
    {
        Console.WriteLine("[CMPAdmob] report " + string.Join(" ", scene, adType, action, error, ready, value, shown, reward));
    }
}
