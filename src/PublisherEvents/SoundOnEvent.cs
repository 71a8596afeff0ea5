/*
 * Defines the analytics event "sound_on", which has no payload, and offers a factory that returns
 * a new instance on every call.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class SoundOnEvent : CustomEvent
    {
        public static SoundOnEvent Create()
        {
            return new SoundOnEvent();
        }

        public SoundOnEvent()
            : base("sound_on", EventType.FE)
        {
        }
    }
}
