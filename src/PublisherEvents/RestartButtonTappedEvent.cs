/*
 * Defines the analytics event "restart_button_tapped", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class RestartButtonTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static RestartButtonTappedEvent Create()
        {
            return new RestartButtonTappedEvent();
        }

        public RestartButtonTappedEvent()
            : base("restart_button_tapped", EventType.FE)
        {
        }
    }
}
