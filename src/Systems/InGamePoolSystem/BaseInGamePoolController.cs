using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.InGamePoolSystem
{
    public abstract class BaseInGamePoolController<T> : MonoBehaviour, IDespawnablePoolController 
        where T : Component
    {
        protected List<T> spawnedObjects;

        private void OnEnable()
        {
            EventSystem.EventSystem.FireEvent(PoolSystemStartEvent.Create(this));
        }

        private void OnDisable()
        {
            Debug.Log("Disable");
            EventSystem.EventSystem.FireEvent(PoolSystemShutdownEvent.Create(this));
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
            return default;
        }

        public virtual U Spawn<U>(U prefab, Vector3 position, Quaternion rotation) where U : T
        {
            return default;
        }

        public virtual void Despawn(T prefab)
        {
        }

        public virtual void DespawnAll()
        {
        }
    }
}
