/*
 * Event with no fields; each Create call returns a new instance, and the event type alone is the
 * message.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class UndoButtonRwCompletedEvent : CustomEvent
    {
        public static UndoButtonRwCompletedEvent Create()
        {
            UndoButtonRwCompletedEvent _undoButtonRwCompletedEvent = new UndoButtonRwCompletedEvent();

            return _undoButtonRwCompletedEvent;
        }
    }
}
