/*
 * Event with no data; Create returns a new instance each time it is called.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class VibrationOnEvent : CustomEvent
    {
        public static VibrationOnEvent Create()
        {
            VibrationOnEvent vibrationOnEvent = new VibrationOnEvent();
            return vibrationOnEvent;
        }
    }
}
