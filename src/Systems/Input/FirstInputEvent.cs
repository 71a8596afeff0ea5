using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input
{
    /// <summary>
    /// Published to mark the first input.
    /// </summary>
    public class FirstInputEvent : CustomEvent
    {
        public static FirstInputEvent Create() => new FirstInputEvent();
    }
}
