/*
 * Plain class with two flags, IsLevelEndInterActive and IsInLevelInterActive, both false by
 * default.
 */
using UnityEngine;

namespace LanroTra.Inter
{
    public class LevelEndInter
    {
        public bool IsLevelEndInterActive;
        public bool IsInLevelInterActive;
    }
}
