/*
 * Defines the analytics event "bonus_level_rw_rejected", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelRwRejectedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelRwRejectedEvent Create()
        {
            return new BonusLevelRwRejectedEvent();
        }

        public BonusLevelRwRejectedEvent()
            : base("bonus_level_rw_rejected", EventType.FE)
        {
        }
    }
}
