using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Pooled event carrying how many keys to add.
    /// </summary>
    public class AddKeyEvent : CustomEvent
    {
        public int KeyCount;

        public static AddKeyEvent Create(int keyCount)
        {
            // Instances come from a pool, so Initialize resets shared state before the count is
            // set.
            AddKeyEvent item = GenericPool<AddKeyEvent>.Allocate();
            item.Initialize();
            item.KeyCount = keyCount;
            return item;
        }
    }
}
