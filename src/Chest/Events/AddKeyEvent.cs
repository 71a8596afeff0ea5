using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Event carrying how many keys to add.
    /// </summary>
    public class AddKeyEvent : CustomEvent
    {
        public int KeyCount;

        public static AddKeyEvent Create(int keyCount)
        {
            AddKeyEvent item = Create<AddKeyEvent>();
            item.KeyCount = keyCount;
            return item;
        }
    }
}
