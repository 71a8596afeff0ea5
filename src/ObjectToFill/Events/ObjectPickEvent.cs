using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when the player takes an object from a basket into hand.
    /// </summary>
    public class ObjectPickEvent : CustomEvent
    {
    }
}
