using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.InputControl.Events
{
    public class BasketControlEvent : CustomEvent
    {
        public Vector2 Delta { get; private set; }

        public static BasketControlEvent Create(Vector2 delta)
        {
            // Every field is set here before the event is returned.
            BasketControlEvent basketControlEvent = Create<BasketControlEvent>();
            basketControlEvent.Delta = delta;
            return basketControlEvent;
        }
    }
}
