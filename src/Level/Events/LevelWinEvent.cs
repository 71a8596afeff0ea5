/*
 * Event with no data; sending it signals that the level was won, and Create just returns a new
 * instance.
 */
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    public class LevelWinEvent : CustomEvent
    {
        public static LevelWinEvent Create()
        {
            return new LevelWinEvent();
        }
    }
}
