/*
 * Event that carries an object ID, that object's current in-level count and the basket object
 * holding it. Tiles use it to refresh their displayed count and sprite.
 */
using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Baskets
{
    public class InLevelCountEvent : CustomEvent<InLevelCountEvent>
    {
        public int ObjectID { get; private set; }
        public int InLevelCount { get; private set; }
        public BasketObject BasketObject { get; private set; }

        /// <summary>
        /// The three arguments are stored as given.
        /// </summary>
        public static InLevelCountEvent Create(int id, int inLevelCount, BasketObject basketObject)
        {
            InLevelCountEvent evt = Create();

            evt.ObjectID = id;
            evt.InLevelCount = inLevelCount;
            evt.BasketObject = basketObject;
            
            return evt;
        }
    }
}
