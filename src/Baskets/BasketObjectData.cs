/*
 * Serializable record that pairs a BasketObject reference with an integer ObjectID and an
 * InLevelCount.
 */
using LanroTra.Baskets.Pool;
using UnityEngine;
using GameObject = UnityEngine.GameObject;
using Object = UnityEngine.Object;

namespace LanroTra.Baskets
{
    [System.Serializable]
    public class BasketObjectData
    {
        public BasketObject BasketObject;
        public int ObjectID;
        public int InLevelCount;
    }
}
