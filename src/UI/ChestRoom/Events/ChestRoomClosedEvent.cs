using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.ChestRoom.Events
{
    /// <summary>
    /// Sent when the chest room after a won level has closed, or was not opened.
    /// </summary>
    public class ChestRoomClosedEvent : CustomEvent
    {
    }
}
