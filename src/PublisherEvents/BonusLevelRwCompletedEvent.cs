/*
 * Defines the analytics event "bonus_level_rw_completed", which has no payload and passes only
 * that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelRwCompletedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelRwCompletedEvent Create()
        {
            return new BonusLevelRwCompletedEvent();
        }

        public BonusLevelRwCompletedEvent()
            : base("bonus_level_rw_completed", EventType.FE)
        {
        }
    }
}
