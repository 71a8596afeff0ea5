/*
 * Event with no data; Create returns a new instance each time it is called.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class VibrationOffEvent : CustomEvent
    {
        public static VibrationOffEvent Create()
        {
            VibrationOffEvent vibrationOffEvent = new VibrationOffEvent();
            return vibrationOffEvent;
        }
    }
}
