using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Pooled event carrying the world position where a key was picked.
    /// </summary>
    public class KeyPickedEvent : CustomEvent
    {
        public Vector3 Position;

        public static KeyPickedEvent Create(Vector3 position)
        {
            // Reused from a pool; Position is always overwritten after Initialize.
            KeyPickedEvent item = GenericPool<KeyPickedEvent>.Allocate();
            item.Initialize();
            item.Position = position;
            return item;
        }
    }
}
