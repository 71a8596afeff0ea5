using System;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    public abstract class BaseLevel : ScriptableObject, ILevel
    {
        [SerializeField] protected string id;

        public Type LevelControllerType { get; }

        /// <summary>
        /// Reads and writes the serialized field, so Inspector edits and code share one value.
        /// </summary>
        public string ID { get => id; set => id = value; }
    }
}
