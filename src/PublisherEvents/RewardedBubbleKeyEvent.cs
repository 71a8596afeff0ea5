/*
 * Defines the analytics event "rewarded_bubble_key", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class RewardedBubbleKeyEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static RewardedBubbleKeyEvent Create()
        {
            return new RewardedBubbleKeyEvent();
        }

        public RewardedBubbleKeyEvent()
            : base("rewarded_bubble_key", EventType.FE)
        {
        }
    }
}
