using System.Collections.Generic;
using System.Linq;
using LanroTra.Baskets.Pool;
using LanroTra.Systems.Levels.Data;
using Lean.Pool;

namespace LanroTra.Level
{
    /// <summary>
    /// Makes the objects a level's baskets are filled from.
    /// </summary>
    public static class BasketObjectGenerator
    {
        /// <summary>
        /// One hidden copy of each grocery, and on a bonus level of each bonus object too; the baskets
        /// take copies of the ones they pick.
        /// </summary>
        public static List<BasketObject> GenerateObjects(LevelData data, ObjectDatas bonusObjectDatas, ObjectDatas objectDatas)
        {
            IEnumerable<BasketObject> prefabs = data is BonusLevelData
                ? objectDatas.BasketObjects.Concat(bonusObjectDatas.BasketObjects)
                : objectDatas.BasketObjects;

            return prefabs.Select(prefab =>
            {
                BasketObject basketObject = LeanPool.Spawn(prefab);
                basketObject.Refresh();
                basketObject.gameObject.SetActive(false);
                return basketObject;
            }).ToList();
        }
    }
}
