/*
 * Registry that keeps pool controllers, keyed by their concrete type, so other code can look up a
 * controller by type or despawn every pool at once. Controllers join and leave through the start
 * and shutdown events that BaseInGamePoolController sends from OnEnable and OnDisable. This means
 * the handlers registered in Initialize must be in place before any pool controller is enabled, or
 * that controller is never listed.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class GamePlayPoolSystem : BaseSystem<GamePlayPoolSystem>
    {
        private Dictionary<object, IDespawnablePoolController> poolSystemDictionary =
            new Dictionary<object, IDespawnablePoolController>();

        public override void Initialize()
        {
            EventManager.RegisterHandler<PoolSystemStartEvent>(OnPoolSystemStart);
            EventManager.RegisterHandler<PoolSystemShutdownEvent>(OnPoolSystemShutdown);
        }

        public override void DeInitialize()
        {
            EventManager.UnregisterHandler<PoolSystemStartEvent>(OnPoolSystemStart);
            EventManager.UnregisterHandler<PoolSystemShutdownEvent>(OnPoolSystemShutdown);
            base.DeInitialize();
        }

        private void OnPoolSystemStart(PoolSystemStartEvent poolSystemStartEvent)
        {
            AddToPool(poolSystemStartEvent.PoolController);
        }

        private void OnPoolSystemShutdown(PoolSystemShutdownEvent poolSystemShutdownEvent)
        {
            RemoveFromPool(poolSystemShutdownEvent.PoolController);
        }

        public void AddToPool(IDespawnablePoolController poolManagerInstance)
        {
            // Only one controller per concrete type can be listed, because Dictionary.Add throws
            // ArgumentException when an enabled controller's type is already present.
            poolSystemDictionary.Add(poolManagerInstance.GetType(), poolManagerInstance);
        }

        public T GetPoolManager<T>()
        {
            // The key must be the exact runtime type, so asking for a base class or an interface
            // throws KeyNotFoundException even when a matching controller is registered.
            return ((T)poolSystemDictionary[typeof(T)]);
        }

        public void RemoveFromPool(object poolManagerInstance)
        {
            // A controller that was never registered, or was already removed, is ignored here.
            if (poolSystemDictionary.ContainsKey(poolManagerInstance.GetType()) == false)
                return;

            poolSystemDictionary.Remove(poolManagerInstance.GetType());
        }
        
        public void DespawnAll()
        {
            foreach (var poolController in poolSystemDictionary)
            {
                ((IDespawnablePoolController)poolController.Value).DespawnAll();
            }
        }
    }
}
