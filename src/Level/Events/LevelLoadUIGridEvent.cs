/*
 * Event announcing a loaded level's baskets and its grid id. Create stores the given list
 * reference itself, so a sender that later clears or refills that list changes what listeners see.
 */
using System.Collections.Generic;
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    public class LevelLoadUIGridEvent : CustomEvent
    {
        public List<BasketController> BasketData { get; private set; }
        /// <summary>
        /// The grid the baskets serve: the level's number.
        /// </summary>
        public int GridID { get; private set; }

        public static LevelLoadUIGridEvent Create(List<BasketController> basketData, int gridId)
        {
            return new LevelLoadUIGridEvent
            {
                BasketData = basketData,
                GridID = gridId
            };
        }
    }
}
