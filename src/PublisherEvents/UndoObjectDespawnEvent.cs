/*
 * Event carrying a single string ID that is set through Create; no other data travels with it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class UndoObjectDespawnEvent : CustomEvent
    {
        public string groceryShopID;

        public static UndoObjectDespawnEvent Create(string groceryShopID)
        {
            UndoObjectDespawnEvent undoObjectDespawnEvent = new UndoObjectDespawnEvent();
            // The ID is stored exactly as given, with no check for null or empty.
            undoObjectDespawnEvent.groceryShopID = groceryShopID;

            return undoObjectDespawnEvent;
        }
    }
}
