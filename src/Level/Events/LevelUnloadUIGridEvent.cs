using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    /// <summary>
    /// This is a marker event for tearing down the UI grid; it carries only the grid's id.
    /// </summary>
    public class LevelUnloadUIGridEvent : CustomEvent
    {
        public int GridID { get; private set; }

        public static LevelUnloadUIGridEvent Create(int gridId)
        {
            return new LevelUnloadUIGridEvent { GridID = gridId };
        }
    }
}
