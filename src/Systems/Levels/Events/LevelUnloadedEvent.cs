/*
 * Event with no data that marks a level unload; Create just returns a new instance.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    public class LevelUnloadedEvent : CustomEvent
    {
        public static LevelUnloadedEvent Create ( )
        {
            return new LevelUnloadedEvent ( );
        }
    }
}
