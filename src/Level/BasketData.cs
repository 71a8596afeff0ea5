/*
 * Serializable description of one basket in a level: its prefab, the object it collects, the
 * matching object count, the grid size, a reward flag, identifier data and a queue key.
 * BasketSprite reads the sprite from the object's grid data container and returns null when no
 * BasketObject is set.
 */
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using UnityEngine;

namespace LanroTra.Level
{
    [System.Serializable]
    public struct BasketData
    {
        public GameObject BasketPrefab;
        public BasketObject BasketObject;
        public int CorrespondingObjectLevelCount;
        public Vector3Int GridSize;
        public bool IsRewarded;
        public BasketIdentifier IdentifierData;
        public EBasketObjectType BasketObjectType;
        public ObjectType ForcedObjectType;
        public ForcedBasketIdentifier ForcedBasketIdentifier;
        public int QueueKey;

        /// <summary>
        /// The picture of the basket's object, which its tile in the basket strip shows.
        /// </summary>
        public Sprite BasketSprite => BasketObject != null ? BasketObject.ObjectGridDataContainer.ObjectSprite : null;

        /// <summary>
        /// The `: this()` call zero-initialises every field first. So IdentifierData,
        /// BasketObjectType, ForcedObjectType, ForcedBasketIdentifier and QueueKey keep their
        /// default values, for example QueueKey is 0, until code assigns them after construction.
        /// </summary>
        public BasketData(GameObject basketPrefab,
                          BasketObject basketObject,
                          Vector3Int gridSize,
                          int correspondingObjectLevelCount,
                          bool isRewarded) : this()
        {
            BasketPrefab = basketPrefab;
            BasketObject = basketObject;
            GridSize = gridSize;
            CorrespondingObjectLevelCount = correspondingObjectLevelCount;
            IsRewarded = isRewarded;
        }
    }
}
