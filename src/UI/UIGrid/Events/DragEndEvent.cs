/*
 * Carries the pointer delta of a drag's last step; Create sends the event and then returns it, and
 * UIGridManager clears its drag highlight on receiving it.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.UIGrid.Events
{
    public class DragEndEvent : CustomEvent
    {
        public Vector2 Delta { get; private set; }

        public static DragEndEvent Create(Vector2 delta)
        {
            var dragEndEvent = new DragEndEvent()
            {
                Delta = delta
            };
            EventManager.Send(dragEndEvent);
            return dragEndEvent;
        }
    }
}
