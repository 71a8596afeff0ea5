/*
 * Keeps a registry of system instances keyed by type, held in one static dictionary shared by
 * every Gybe.
 */
using System.Collections.Generic;
using LanroTra.Utilities;
using UnityEngine;

namespace LanroTra.Systems
{
    [DisallowMultipleComponent]
    public class Gybe : SingletonMonoBehaviour<Gybe>
    {
        private static Dictionary<object, object> systems = new Dictionary<object, object>();

        public static void AddSystem<T>(object service)
        {
            // Registering the same type again replaces the earlier instance.
            systems[typeof(T)] = service;
        }

        public static T GetSystem<T>() where T : BaseSystem<T>
        {
            return systems.TryGetValue(typeof(T), out object system) ? (T)system : null;
        }

        public static void RemoveService<T>(object service)
        {
            // Removes only when this exact instance is registered, so a stale instance cannot
            // remove its replacement.
            if (systems.TryGetValue(typeof(T), out object system) && system == service)
                systems.Remove(typeof(T));
        }
    }
}
