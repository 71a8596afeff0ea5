/*
 * Event carrying a dictionary of integer keys to integer counts, set through Create; it stores the
 * dictionary reference as passed, so later changes to it show through.
 */
using System.Collections.Generic;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    public class LevelLoadObjectCountEvent : CustomEvent
    {
        public Dictionary<int, int> ObjectCounts { get; private set; }

        public static LevelLoadObjectCountEvent Create(Dictionary<int, int> objectCounts)
        {
            return new LevelLoadObjectCountEvent
            {
                ObjectCounts = objectCounts
            };
        }
    }
}
