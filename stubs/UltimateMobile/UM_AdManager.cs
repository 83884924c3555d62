// Stand-in for Stan's Assets ads (UM_AdManager banners/interstitials, GoogleMobileAd rewarded video, GADBannerSize): always ready, records what is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
    SMART_BANNER = 1
}

public static class UM_AdManager
{
    private static int lastBannerId;

    // Every ad request, in order.
    internal static readonly List<string> Log = new List<string>();

    // Banner id -> shown (true) or hidden (false); destroyed banners are removed.
    internal static readonly Dictionary<int, bool> Banners = new Dictionary<int, bool>();

    internal static int InterstitialsShown { get; private set; }

    public static event Action OnInterstitialLoaded = delegate { };
    public static event Action<int> OnInterstitialLoadFail = delegate { };
    public static event Action OnInterstitialClosed = delegate { };

    public static bool IsInited { get; private set; }

    public static void Init()
    {
        ServiceStandIn.Record(Log, "Ads", "Init");
        IsInited = true;
    }

    public static void ResetActions()
    {
        OnInterstitialLoaded = delegate { };
        OnInterstitialLoadFail = delegate { };
        OnInterstitialClosed = delegate { };
    }

    internal static void ResetState()
    {
        ResetActions();
        IsInited = false;
        InterstitialsShown = 0;
        lastBannerId = 0;
        Banners.Clear();
        Log.Clear();
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        int id = ++lastBannerId;
        Banners[id] = false;
        ServiceStandIn.Record(Log, "Ads", "CreateAdBanner " + id + " " + anchor + " " + size);
        return id;
    }

    public static void ShowBanner(int id)
    {
        SetBanner(id, true, "ShowBanner ");
    }

    public static void HideBanner(int id)
    {
        SetBanner(id, false, "HideBanner ");
    }

    public static void DestroyBanner(int id)
    {
        Banners.Remove(id);
        ServiceStandIn.Record(Log, "Ads", "DestroyBanner " + id);
    }

    public static void LoadInterstitialAd()
    {
        ServiceStandIn.Record(Log, "Ads", "LoadInterstitialAd");
        // Loading always succeeds here, so OnInterstitialLoadFail is never raised, unlike a real
        // ad network, where a load can fail.
        ServiceStandIn.NextFrame(() => OnInterstitialLoaded());
    }

    // The interstitial is "shown" and closed on the next frame.
    public static void ShowInterstitialAd()
    {
        InterstitialsShown++;
        ServiceStandIn.Record(Log, "Ads", "ShowInterstitialAd #" + InterstitialsShown);
        ServiceStandIn.NextFrame(() => OnInterstitialClosed());
    }

    private static void SetBanner(int id, bool shown, string what)
    {
        if (Banners.ContainsKey(id))
        {
            Banners[id] = shown;
        }
        ServiceStandIn.Record(Log, "Ads", what + id);
    }
}

public static class GoogleMobileAd
{
    // Every rewarded-video request, in order.
    internal static readonly List<string> Log = new List<string>();

    public static event Action<string, int> OnRewarded = delegate { };
    public static event Action OnRewardedVideoAdClosed = delegate { };
    public static event Action<int> OnRewardedVideoAdFailedToLoad = delegate { };
    public static event Action OnRewardedVideoAdLeftApplication = delegate { };

    public static bool IsRewardedVideoReady
    {
        // Fixed at true, even before LoadRewardedVideo, where the real plugin reports ready only
        // once a video has loaded.
        get { return true; }
    }

    internal static void ResetState()
    {
        OnRewarded = delegate { };
        OnRewardedVideoAdClosed = delegate { };
        OnRewardedVideoAdFailedToLoad = delegate { };
        OnRewardedVideoAdLeftApplication = delegate { };
        Log.Clear();
    }

    public static void LoadRewardedVideo()
    {
        // Only recorded; nothing is loaded, and OnRewardedVideoAdFailedToLoad is never raised.
        ServiceStandIn.Record(Log, "AdMob", "LoadRewardedVideo");
    }

    // The video plays to the end at once: OnRewarded then OnRewardedVideoAdClosed, on the next frame.
    public static void ShowRewardedVideo()
    {
        ServiceStandIn.Record(Log, "AdMob", "ShowRewardedVideo");
        ServiceStandIn.NextFrame(() =>
        {
            OnRewarded("reward", 1);
            OnRewardedVideoAdClosed();
        });
    }
}
