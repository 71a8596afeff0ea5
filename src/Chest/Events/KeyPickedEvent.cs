using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Event carrying the world position where a key was picked.
    /// </summary>
    public class KeyPickedEvent : CustomEvent
    {
        public Vector3 Position;

        public static KeyPickedEvent Create(Vector3 position)
        {
            KeyPickedEvent item = Create<KeyPickedEvent>();
            item.Position = position;
            return item;
        }
    }
}
