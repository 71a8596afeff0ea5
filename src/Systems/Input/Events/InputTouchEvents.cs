using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.Input.Events
{
    /// <summary>
    /// Sent when the finger touches the screen, with its screen position.
    /// </summary>
    public class InputTouchStartEvent : CustomEvent
    {
        public Vector2 Position { get; private set; }

        public static InputTouchStartEvent Create(Vector2 position)
        {
            InputTouchStartEvent inputTouchStartEvent = Create<InputTouchStartEvent>();
            inputTouchStartEvent.Position = position;
            return inputTouchStartEvent;
        }
    }

    /// <summary>
    /// Sent when the finger leaves the screen, with its last screen position.
    /// </summary>
    public class InputTouchOutEvent : CustomEvent
    {
        public Vector2 Position { get; private set; }

        public static InputTouchOutEvent Create(Vector2 position)
        {
            InputTouchOutEvent inputTouchOutEvent = Create<InputTouchOutEvent>();
            inputTouchOutEvent.Position = position;
            return inputTouchOutEvent;
        }
    }
}
