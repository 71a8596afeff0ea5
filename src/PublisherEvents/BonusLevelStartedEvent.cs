/*
 * Defines the analytics event "bonus_level_started", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelStartedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelStartedEvent Create()
        {
            return new BonusLevelStartedEvent();
        }

        public BonusLevelStartedEvent()
            : base("bonus_level_started", EventType.FE)
        {
        }
    }
}
