using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Publishing.Advertising
{
    /// <summary>
    /// Asks for a rewarded video of the given placement; exactly one of the callbacks answers.
    /// </summary>
    public class ShowRewardedVideoEvent : CustomEvent
    {
        public RewardedStatus.RewardedType ID { get; private set; }
        public Action CompletedCallback { get; private set; }
        public Action SkippedCallback { get; private set; }
        public Action FailedCompletedCallback { get; private set; }

        public static ShowRewardedVideoEvent Create(RewardedStatus.RewardedType id, Action completedCallback,
            Action skippedCallback, Action failedCompletedCallback)
        {
            ShowRewardedVideoEvent showRewardedVideoEvent = Create<ShowRewardedVideoEvent>();
            showRewardedVideoEvent.ID = id;
            showRewardedVideoEvent.CompletedCallback = completedCallback;
            showRewardedVideoEvent.SkippedCallback = skippedCallback;
            showRewardedVideoEvent.FailedCompletedCallback = failedCompletedCallback;
            return showRewardedVideoEvent;
        }
    }

    public static class RewardedStatus
    {
        /// <summary>
        /// The rewarded placements, each with its own ad unit.
        /// </summary>
        public enum RewardedType { Undo, Tap, Case, Other, DailyReward }
    }
}
