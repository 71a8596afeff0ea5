using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    /// <summary>
    /// This is a marker event for tearing down the UI grid, and it carries no data.
    /// </summary>
    public class LevelUnloadUIGridEvent : CustomEvent
    {
        public static LevelUnloadUIGridEvent Create()
        {
            return new LevelUnloadUIGridEvent();
        }
    }
}
