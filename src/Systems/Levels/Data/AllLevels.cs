/*
 * ScriptableObject asset holding the list of levels, created from the Assets menu under
 * ScriptableObjects/Levels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = "AllLevels", menuName = "ScriptableObjects/Levels/AllLevels", order = 1)]
    public class AllLevels : ScriptableObject
    {
        public List<BaseLevel> Levels;
    }
}
