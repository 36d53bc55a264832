/*
 * Drives IronSource ads. InitAD starts the SDK, hooks the rewarded-video reward to C_Game.Regame
 * and preloads an interstitial. ShowInterstitialAd shows one only if it is ready.
 */
using UnityEngine;

public class C_AD : MonoBehaviour
{
    public static C_AD instance;
    string appKey = "YOUR_APP_KEY";

    private void Awake()
    {
        instance = this;
    }

    public void InitAD()
    {
        IronSource.Agent.init(appKey);
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSource.Agent.loadInterstitial();
    }

    public void ShowInterstitialAd()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        // This runs whether or not an ad was shown, so a later call may find one ready.
        IronSource.Agent.loadInterstitial();
    }

    public void ShowRewardedVideo()
    {
        IronSource.Agent.showRewardedVideo();
    }

    void RewardedVideoAdRewardedEvent()
    {
        C_Game.instance.Regame();
    }
}
