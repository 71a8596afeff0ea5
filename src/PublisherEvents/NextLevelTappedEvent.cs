/*
 * Defines the "next_level_tapped" analytics event, which carries one integer accuracyRatio that
 * the factory sets.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class NextLevelTappedEvent : CustomEvent
    {
        public int accuracyRatio;

        /// <summary>
        /// Any int is accepted unchanged; the code enforces no range on accuracyRatio.
        /// </summary>
        public static NextLevelTappedEvent Create(int accuracyRatio)
        {
            NextLevelTappedEvent next_level_tapped_event = new NextLevelTappedEvent();
            next_level_tapped_event.accuracyRatio = accuracyRatio;
            return next_level_tapped_event;
        }

        /// <summary>
        /// When this constructor is called directly, accuracyRatio stays 0.
        /// </summary>
        public NextLevelTappedEvent()
            : base("next_level_tapped", EventType.FE)
        {
        }
    }
}
