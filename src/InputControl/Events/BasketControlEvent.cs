using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.InputControl.Events
{
    public class BasketControlEvent : CustomEvent
    {
        public Vector2 Delta { get; private set; }

        public static BasketControlEvent Create(Vector2 delta)
        {
            // The instance comes from GetEvent, so every field must be set here before the event
            // is returned.
            BasketControlEvent basketControlEvent = GetEvent<BasketControlEvent>();
            basketControlEvent.Delta = delta;
            return basketControlEvent;
        }
    }
}
