/*
 * Defines the analytics event "rewarded_more_keys", which has no payload and passes only that name
 * and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class RewardedMoreKeysEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static RewardedMoreKeysEvent Create()
        {
            return new RewardedMoreKeysEvent();
        }

        public RewardedMoreKeysEvent()
            : base("rewarded_more_keys", EventType.FE)
        {
        }
    }
}
