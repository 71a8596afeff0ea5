using LanroTra.Systems.Levels.Data;
using UnityEngine;

namespace LanroTra.Systems.Levels
{
    /// <summary>
    /// A level object in the scene and the data it was made from.
    /// </summary>
    public class Level : MonoBehaviour
    {
        public LevelData LevelData;
    }
}
