// Stand-in for the AppLovin MAX ad SDK: a rewarded ad is always ready, and showing it completes at once.
public static class MaxSdk
{
    public static bool IsRewardedAdReady(string adUnitIdentifier) => true;

    public static void ShowRewardedAd(string adUnitIdentifier)
    {
        UnityEngine.Debug.Log("Rewarded ad shown: " + adUnitIdentifier);
    }
}
