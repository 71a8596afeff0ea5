/*
 * Defines the analytics event "settings_button_tapped", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class SettingsButtonTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static SettingsButtonTappedEvent Create()
        {
            return new SettingsButtonTappedEvent();
        }

        public SettingsButtonTappedEvent()
            : base("settings_button_tapped", EventType.FE)
        {
        }
    }
}
