/*
 * Event carrying one on/off music status; Create sets it, since the property's setter is private
 * to the class.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.AudioSystems.MusicSystem.Events
{
    public class MusicStatusChangedEvent : CustomEvent
    {
        public bool MusicStatus { get; private set; }

        public static MusicStatusChangedEvent Create(bool musicStatus)
        {
            var instance = new MusicStatusChangedEvent
            {
                MusicStatus = musicStatus
            };
            
            return instance;
        }
    }
}
