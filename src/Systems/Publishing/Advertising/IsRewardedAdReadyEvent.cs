using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Publishing.Advertising
{
    /// <summary>
    /// Asks whether a rewarded video of the given placement can be shown; the answer comes back through
    /// Result.
    /// </summary>
    public class IsRewardedAdReadyEvent : CustomEvent
    {
        public RewardedStatus.RewardedType ID { get; private set; }
        public Action<bool> Result { get; private set; }

        public static IsRewardedAdReadyEvent Create(RewardedStatus.RewardedType id, Action<bool> result)
        {
            IsRewardedAdReadyEvent isRewardedAdReadyEvent = Create<IsRewardedAdReadyEvent>();
            isRewardedAdReadyEvent.ID = id;
            isRewardedAdReadyEvent.Result = result;
            return isRewardedAdReadyEvent;
        }
    }

    /// <summary>
    /// Asks for an interstitial ad at once, outside its pacing.
    /// </summary>
    public class ShowInterstitialAdImmediateEvent : CustomEvent
    {
    }
}
