/*
 * Carries one drag step's pointer delta; UIGridManager responds by greying the icon at the grid's
 * current cell.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.UIGrid.Events
{
    public class DragEvent : CustomEvent
    {
        public Vector2 Delta { get; private set; }

        public static DragEvent Create(Vector2 delta)
        {
            var dragEvent = new DragEvent()
            {
                Delta = delta
            };
            EventManager.Send(dragEvent);
            return dragEvent;
        }
    }
}
