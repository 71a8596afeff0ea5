/*
 * Defines the analytics event "bonus_level_rw_offered", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class BonusLevelRwOfferedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static BonusLevelRwOfferedEvent Create()
        {
            return new BonusLevelRwOfferedEvent();
        }

        public BonusLevelRwOfferedEvent()
            : base("bonus_level_rw_offered", EventType.FE)
        {
        }
    }
}
