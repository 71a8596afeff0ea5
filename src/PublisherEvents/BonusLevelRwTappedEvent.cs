/*
 * Defines the analytics event "bonus_level_rw_tapped", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelRwTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelRwTappedEvent Create()
        {
            return new BonusLevelRwTappedEvent();
        }

        public BonusLevelRwTappedEvent()
            : base("bonus_level_rw_tapped", EventType.FE)
        {
        }
    }
}
