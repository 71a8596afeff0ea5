// Stand-in for the AppLovin MAX ad SDK: it initializes at once and reports it to the listeners of
// OnSdkInitializedEvent; a rewarded ad is always ready, and showing it completes at once and is reported to the
// listeners of OnRewardedAdCompleted.
using System;

public static class MaxSdk
{
    public static event Action<string> OnRewardedAdCompleted;
    public static event Action<string> OnSdkInitializedEvent;

    public static void InitializeSdk()
    {
        UnityEngine.Debug.Log("Ad SDK initialized");
        OnSdkInitializedEvent?.Invoke("MAX");
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier) => true;

    public static void ShowRewardedAd(string adUnitIdentifier)
    {
        UnityEngine.Debug.Log("Rewarded ad shown: " + adUnitIdentifier);
        OnRewardedAdCompleted?.Invoke(adUnitIdentifier);
    }
}

public class MaxSdkBase
{
    public class AdInfo
    {
        public double Revenue { get; set; }
    }
}
