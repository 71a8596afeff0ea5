using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.InGamePoolSystem
{
    public abstract class BaseInGamePoolController<T> : MonoBehaviour, IDespawnablePoolController 
        where T : Component
    {
        /// <summary>
        /// Objects are never removed from this list. Despawned ones stay in it, inactive, until
        /// Take hands them out again.
        /// </summary>
        protected List<T> spawnedObjects = new List<T>();
        protected T _prefab;

        /// <summary>
        /// The prefab each spawned object was made from, so a despawned one is used again for the
        /// same prefab.
        /// </summary>
        private readonly Dictionary<T, T> prefabOf = new Dictionary<T, T>();

        /// <summary>
        /// The controller registers itself with the pool system before Initialize. On disable it
        /// despawns everything before the shutdown event unregisters it.
        /// </summary>
        private void OnEnable()
        {
            EventManager.Send(PoolSystemStartEvent.Create(this));
            Initialize();
        }

        private void OnDisable()
        {
            Debug.Log("Disable");
            DeInitialize();
            EventManager.Send(PoolSystemShutdownEvent.Create(this));
        }

        public virtual void Initialize()
        {
        }

        public virtual void DeInitialize()
        {
            DespawnAll();
        }

        public virtual U Spawn<U>(U prefab, Transform parent, bool worldPositionStays = false) where U : T
        {
            // An inactive object of the same prefab is reused before a new one is made. The parent
            // is set again because a reused object may still sit under an earlier parent.
            U spawned = Take(prefab) ?? Instantiate(prefab, parent, worldPositionStays);
            spawned.transform.SetParent(parent, worldPositionStays);
            return Keep(prefab, spawned);
        }

        public virtual U Spawn<U>(U prefab, Vector3 position, Quaternion rotation) where U : T
        {
            U spawned = Take(prefab) ?? Instantiate(prefab, position, rotation);
            // A reused object keeps its old pose, so position and rotation are written again.
            spawned.transform.position = position;
            spawned.transform.rotation = rotation;
            return Keep(prefab, spawned);
        }

        /// <summary>
        /// The object goes back to the pool, hidden, for the next spawn of its prefab.
        /// </summary>
        public virtual void Despawn(T prefab)
        {
            // The argument is a spawned object. It is only deactivated and stays listed, keeping
            // its parent, for Take to find.
            prefab.gameObject.SetActive(false);
        }

        public virtual void DespawnAll()
        {
            // Destroyed objects compare equal to null in Unity and are skipped.
            foreach (T spawned in spawnedObjects)
                if (spawned != null)
                    Despawn(spawned);
        }

        /// <summary>
        /// A hidden object of the prefab that is waiting in the pool, if there is one.
        /// </summary>
        private U Take<U>(U prefab) where U : T
        {
            // The prefabOf lookup always finds an entry, since Keep records one for every listed
            // object. A free object is one with activeSelf false.
            foreach (T spawned in spawnedObjects)
                if (spawned != null && !spawned.gameObject.activeSelf && prefabOf[spawned] == prefab)
                {
                    spawned.gameObject.SetActive(true);
                    return (U)spawned;
                }

            return null;
        }

        private U Keep<U>(U prefab, U spawned) where U : T
        {
            // A reused object is already listed, so it is not added twice and keeps its first
            // prefab.
            if (!spawnedObjects.Contains(spawned))
            {
                spawnedObjects.Add(spawned);
                prefabOf[spawned] = prefab;
            }

            return spawned;
        }
    }
}
