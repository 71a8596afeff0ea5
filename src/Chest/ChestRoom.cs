/*
 * Plain settings class holding flags for the chest room and the key bubble, each with a first
 * level and a per-level count.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace LanroTra.Chest
{
    public class ChestRoom
    {
        public bool IsChestRoomActive;
        public int FirstKeyLevelIndex;
        public int PerLevelCountKey;
        public bool IsRwKeyBubbleActive;
        public int FirstRwBubbleLevel;
        public int PerLevelCountRwKeyBubble;
    }
}
