/*
 * Payload-free event, instantiated through the base CustomEvent generic Create factory.
 */
using LanroTra.Systems.EventSystem;

namespace Code.Scripts.Fridge.Events
{
    public class BoxReadyEvent : CustomEvent
    {
        public static BoxReadyEvent Create()
        {
            return Create<BoxReadyEvent>();
        }
    }
}
