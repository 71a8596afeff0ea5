/*
 * Defines the analytics event "bonus_level_completed", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelCompletedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelCompletedEvent Create()
        {
            return new BonusLevelCompletedEvent();
        }

        public BonusLevelCompletedEvent()
            : base("bonus_level_completed", EventType.FE)
        {
        }
    }
}
