/*
 * Defines the analytics event "settings_popup_closed", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class SettingsPopupClosedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static SettingsPopupClosedEvent Create()
        {
            return new SettingsPopupClosedEvent();
        }

        public SettingsPopupClosedEvent()
            : base("settings_popup_closed", EventType.FE)
        {
        }
    }
}
