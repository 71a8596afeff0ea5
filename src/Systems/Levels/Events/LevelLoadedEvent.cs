/*
 * Event carrying the loaded level and an untyped reference; both setters are private, so Create is
 * how they get set.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    public class LevelLoadedEvent : CustomEvent
    {
        public ILevel LevelData { get; private set; }

        public object Reference
        {
            get;
            private set;
        }

        public static LevelLoadedEvent Create ( ILevel levelData, object reference )
        {
            LevelLoadedEvent evt = new ();
            evt.LevelData = levelData;
            evt.Reference = reference;

            return evt;
        }
    }
}
