/*
 * Event without fields; Create builds a new instance on every call, and raising it signals the tap
 * alone.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class UndoButtonRwTappedEvent : CustomEvent
    {
        public static UndoButtonRwTappedEvent Create()
        {
            UndoButtonRwTappedEvent undoButtonRwTappedEvent = new UndoButtonRwTappedEvent();

            return undoButtonRwTappedEvent;
        }
    }
}
