/*
 * Base asset for levels, where Unity serializes the id, index and gameplay view and the ILevel
 * members read them back.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    public abstract class BaseLevel : ScriptableObject, ILevel
    {
        [SerializeField] protected string id;
        [SerializeField] protected int index;
        [SerializeField] protected LevelGameplayViews gameplayView;

        public Type LevelControllerType { get; }

        public string ID { get => id; set => id = value; }

        /// <summary>
        /// The level's number in its list, counted from 1.
        /// </summary>
        public int Index => index;
        public LevelGameplayViews GameplayView => gameplayView;

        /// <summary>
        /// Returns a new default-constructed T only when levelId equals this asset's id, otherwise
        /// null.
        /// </summary>
        public T GetData<T>(string levelId) where T : class, new() => levelId == id ? new T() : null;
    }
}
