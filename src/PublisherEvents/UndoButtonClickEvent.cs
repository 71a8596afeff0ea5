/*
 * Event carrying an undo type string and a price, built through Create, where price is 0 when the
 * caller leaves it out.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class UndoButtonClickEvent : CustomEvent
    {
        public string undoType;
        public int price;
        public static UndoButtonClickEvent Create(string undoType, int price = 0)
        {
            // Create fills both public fields in one call.
            UndoButtonClickEvent undoButtonClickEvent = new UndoButtonClickEvent();
            undoButtonClickEvent.undoType = undoType;
            undoButtonClickEvent.price = price;
            return undoButtonClickEvent;
        }
    }
}
