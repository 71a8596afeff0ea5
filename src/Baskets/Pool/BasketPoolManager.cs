using System.Collections;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Baskets.Pool
{
    /// <summary>
    /// Pool for basket objects, driven by spawn and despawn events.
    /// </summary>
    public class BasketPoolManager : BaseInGamePoolController<BasketObject>
    {
        private const float sizeIndex = 8f;
        private BasketObject objectGridControllerPrefab;
        private int count;
        private Systems.Publishing.RemoteConfig.RemoteConfigurationSystem _remoteConfigurationSystem;
        private Systems.Levels.LevelSystem _levelSystem;

        /// <summary>
        /// Lazily resolved wrapper around the cached field.
        /// </summary>
        private Systems.Publishing.RemoteConfig.RemoteConfigurationSystem remoteConfigurationSystem => null;

        private Systems.Levels.LevelSystem levelSystem => null;

        public override void Initialize() { }

        public override void DeInitialize() { }

        private void OnSpawnObjectPoolable(SpawnOnBasketEvent spawnObjectPoolableEvent) { }

        private void OnDespawnObjectPoolable(DespawnOnBasketEvent despawnObjetPoolableEvent) { }

        /// <summary>
        /// Places a pooled basket at the given transform under the parent, applying the mesh and
        /// basket controller.
        /// </summary>
        private BasketObject SpawnObjectPoolData(TransformData transformData, Transform parent, Mesh mesh, BasketController basketController) => null;

        /// <summary>
        /// Coroutine so the rigidbody reset can wait for the physics step after reuse.
        /// </summary>
        private IEnumerator ResetRigidBody(BasketObject basketObject) 
        {
            yield return null;
        }
    }
}
