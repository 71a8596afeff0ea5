using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input
{
    /// <summary>
    /// Published to mark the first input.
    /// </summary>
    public class FirstInputEvent : CustomEvent
    {
        /// <summary>
        /// True when the input came before play started, so it is the one that starts it.
        /// </summary>
        public bool IsFirst { get; private set; }

        public static FirstInputEvent Create(bool isFirst) => new FirstInputEvent { IsFirst = isFirst };
    }
}
