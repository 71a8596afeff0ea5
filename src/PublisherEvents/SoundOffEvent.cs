/*
 * Defines the analytics event "sound_off", which has no payload, and offers a factory that returns
 * a new instance on every call.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class SoundOffEvent : CustomEvent
    {
        public static SoundOffEvent Create()
        {
            return new SoundOffEvent();
        }

        public SoundOffEvent()
            : base("sound_off", EventType.FE)
        {
        }
    }
}
