/*
 * Carries the new sound on/off state to listeners. Only Create sets it, because the setter is
 * private.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Events
{
    public class SoundStatusChangedEvent : CustomEvent
    {
        public bool SoundStatus { get; private set; }

        public static SoundStatusChangedEvent Create(bool soundState)
        {
            return new SoundStatusChangedEvent
            {
                SoundStatus = soundState
            };
        }
    }
}
