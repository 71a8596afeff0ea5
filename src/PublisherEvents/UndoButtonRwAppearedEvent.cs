/*
 * Event with no data; Create returns a new instance on each call, so listeners learn only that the
 * event was raised.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class UndoButtonRwAppearedEvent : CustomEvent
    {
        public static UndoButtonRwAppearedEvent Create()
        {
            UndoButtonRwAppearedEvent undoButtonRwAppearedEvent = new UndoButtonRwAppearedEvent();
            return undoButtonRwAppearedEvent;
        }
    }
}
