// Stand-in for the ad SDK (IronSource, IronSourceEvents): a rewarded video is always there and grants its reward; an interstitial shows once loaded.
using System;

public class IronSource
{
    public static IronSource Agent { get; private set; } = new IronSource();
    bool interstitialLoaded;

    public void init(string appKey) => Console.WriteLine("[ads] init");
    public bool isRewardedVideoAvailable() => true;

    /// <summary>Prints, and grants the reward event.</summary>
    public void showRewardedVideo()
    {
        Console.WriteLine("[ads] rewarded video");
        IronSourceEvents.Reward();
    }

    public void loadInterstitial() { interstitialLoaded = true; }
    public bool isInterstitialReady() => interstitialLoaded;

    public void showInterstitial()
    {
        Console.WriteLine("[ads] interstitial");
        interstitialLoaded = false;
    }

    internal static void Reset()
    {
        Agent = new IronSource();
        IronSourceEvents.onRewardedVideoAdRewardedEvent = null;
    }
}

public static class IronSourceEvents
{
    public static Action onRewardedVideoAdRewardedEvent;
    internal static void Reward() => onRewardedVideoAdRewardedEvent?.Invoke();
}
