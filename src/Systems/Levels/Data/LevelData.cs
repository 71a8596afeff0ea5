/*
 * Concrete level asset set up in the Unity inspector, adding the level prefab, box and basket
 * data, basket grid size, forced and rewarded basket identifiers, and camera and speed values to
 * BaseLevel's fields.
 */
using System.Collections.Generic;
using LanroTra.Systems.Levels.Attributes;
using LanroTra.Level;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = LevelConstants.FILENAME, menuName = LevelConstants.LEVEL_MENU_NAME)]
    public class LevelData : BaseLevel 
    {
        public GameObject LevelPrefab;

        [Header("Default Boxes")]
        public List<BoxData> BoxDatas;
        public List<BasketData> BasketObjects;

        [Header("Baskets")]
        public Vector3Int GridSize;
        /// <summary>
        /// Starts as an empty list rather than null on a fresh instance.
        /// </summary>
        public List<ForcedBasketIdentifier> ForcedBasketIdentifiers = new List<ForcedBasketIdentifier>();
        public ForcedBasketIdentifier RewardedBasketIdentifier;
        public BasketIdentifier middleIdentifier;
        public float middleCameraSize;
        public float basketSpeed;
    }
}
