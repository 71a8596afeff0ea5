// Stand-in for the AppLovin MAX ad SDK: it initializes at once and reports it to the listeners of
// OnSdkInitializedEvent; a rewarded ad is always ready, and showing it completes at once and is reported to the
// listeners of OnRewardedAdCompleted; an interstitial shows at once and is reported displayed and hidden. Each ad shown
// reports its revenue, which is 0 here.
using System;

public static class MaxSdk
{
    public static event Action<string> OnRewardedAdCompleted;
    public static event Action<string> OnSdkInitializedEvent;
    public static event Action<string> OnInterstitialDisplayedEvent;
    public static event Action<string> OnInterstitialHiddenEvent;
    public static event Action<string, MaxSdkBase.AdInfo, string> OnAdRevenuePaidEvent;

    public static void InitializeSdk()
    {
        UnityEngine.Debug.Log("Ad SDK initialized");
        OnSdkInitializedEvent?.Invoke("MAX");
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier) => true;

    public static void ShowRewardedAd(string adUnitIdentifier)
    {
        UnityEngine.Debug.Log("Rewarded ad shown: " + adUnitIdentifier);
        OnAdRevenuePaidEvent?.Invoke(adUnitIdentifier, new MaxSdkBase.AdInfo(), "REWARDED");
        OnRewardedAdCompleted?.Invoke(adUnitIdentifier);
    }

    public static void ShowInterstitial(string adUnitIdentifier)
    {
        UnityEngine.Debug.Log("Interstitial shown: " + adUnitIdentifier);
        OnInterstitialDisplayedEvent?.Invoke(adUnitIdentifier);
        OnAdRevenuePaidEvent?.Invoke(adUnitIdentifier, new MaxSdkBase.AdInfo(), "INTER");
        OnInterstitialHiddenEvent?.Invoke(adUnitIdentifier);
    }
}

public class MaxSdkBase
{
    public class AdInfo
    {
        public double Revenue { get; set; }
    }
}
