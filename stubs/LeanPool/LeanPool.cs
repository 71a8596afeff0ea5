// Stand-in for Lean Pool (Lean.Pool): spawning is a plain Instantiate, with no pooling; the clones are remembered so
// DespawnAll can remove them.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        private static readonly List<Object> spawned = new List<Object>();

        public static T Spawn<T>(T prefab, Transform parent = null) where T : Object =>
            Spawn(prefab, Vector3.zero, Quaternion.identity, parent);

        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            T clone = Object.Instantiate(prefab, position, rotation, parent);
            spawned.Add(clone);
            return clone;
        }

        /// <summary>A pool would be warmed here; without pooling there is nothing to prepare.</summary>
        public static void CreateCache<T>(T prefab) where T : Object
        {
        }

        /// <summary>Removes a spawned clone after the delay.</summary>
        public static void Despawn(Object clone, float delay = 0)
        {
            spawned.Remove(clone);
            Object.Destroy(clone is Component c ? c.gameObject : clone, delay);
        }

        public static void DespawnAll()
        {
            foreach (Object clone in spawned)
                if (clone) Object.Destroy(clone is Component c ? c.gameObject : clone);
            spawned.Clear();
        }
    }

    /// <summary>A component told when Lean Pool spawns or despawns its object.</summary>
    public interface IPoolable
    {
        void OnSpawn();
        void OnDespawn();
    }
}
