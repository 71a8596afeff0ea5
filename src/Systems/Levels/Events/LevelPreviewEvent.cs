using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    /// <summary>
    /// Sent when a normal level has been picked, before it is built.
    /// </summary>
    public class LevelPreviewEvent : CustomEvent
    {
    }
}
