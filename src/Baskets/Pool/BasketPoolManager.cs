/*
 * Spawns and despawns basket objects in response to events. Initialize subscribes to the spawn and
 * despawn events, and DeInitialize removes those handlers before the base teardown runs. A spawn
 * event supplies the prefab, a local transform and a basket controller. The pooled instance is
 * parented under that controller, placed, activated and registered with it. A despawn event moves
 * the object back under this manager and returns it to the pool.
 */
using System.Collections;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Baskets.Pool
{
    public class BasketPoolManager : BaseInGamePoolController<BasketObject>
    {
        private const float sizeIndex = 8f;
        /// <summary>
        /// Holds the prefab from the latest spawn event. SpawnObjectPoolData reads this field
        /// rather than a parameter, so it has to be set just before each spawn, as
        /// OnSpawnObjectPoolable does.
        /// </summary>
        private BasketObject objectGridControllerPrefab;
        private int count;
        private Systems.Publishing.RemoteConfig.RemoteConfigurationSystem _remoteConfigurationSystem;
        private Systems.Levels.LevelSystem _levelSystem;

        private Systems.Publishing.RemoteConfig.RemoteConfigurationSystem remoteConfigurationSystem => null;

        private Systems.Levels.LevelSystem levelSystem => null;

        public override void Initialize()
        {
            // These handlers must match the ones removed in DeInitialize, or the manager keeps
            // receiving events after teardown.
            EventManager.RegisterHandler<SpawnOnBasketEvent>(OnSpawnObjectPoolable);
            EventManager.RegisterHandler<DespawnOnBasketEvent>(OnDespawnObjectPoolable);
        }

        public override void DeInitialize()
        {
            // The handlers come off before the base teardown, so no spawn or despawn event reaches
            // this manager afterwards.
            EventManager.UnregisterHandler<SpawnOnBasketEvent>(OnSpawnObjectPoolable);
            EventManager.UnregisterHandler<DespawnOnBasketEvent>(OnDespawnObjectPoolable);
            base.DeInitialize();
        }

        private void OnSpawnObjectPoolable(SpawnOnBasketEvent spawnObjectPoolableEvent)
        {
            objectGridControllerPrefab = spawnObjectPoolableEvent.BasketObject;
            SpawnObjectPoolData(spawnObjectPoolableEvent.TransformData, spawnObjectPoolableEvent.BasketController.transform, null, spawnObjectPoolableEvent.BasketController);
        }

        /// <summary>
        /// The object is hidden under the pool, out of its basket, for the next spawn of its kind.
        /// </summary>
        private void OnDespawnObjectPoolable(DespawnOnBasketEvent despawnObjetPoolableEvent)
        {
            // The object is reparented first, so it has left the basket's hierarchy before the
            // pool takes it back.
            despawnObjetPoolableEvent.BasketObject.transform.SetParent(transform);
            Despawn(despawnObjetPoolableEvent.BasketObject);
        }

        private BasketObject SpawnObjectPoolData(TransformData transformData, Transform parent, Mesh mesh, BasketController basketController)
        {
            BasketObject basketObject = Spawn(objectGridControllerPrefab, parent);
            // Position, rotation and scale are all set as local values, so the transform data is
            // read relative to the basket controller passed in as parent.
            basketObject.transform.localPosition = transformData.position;
            basketObject.transform.localRotation = transformData.rotation;
            basketObject.transform.localScale = transformData.localScale;
            // The object is activated only after it is placed, so it appears in its final pose.
            basketObject.gameObject.SetActive(true);
            // Every spawned object is added to the list of the basket it was parented to, so that
            // controller knows about its own objects.
            basketController.AddToBasketObejctList(basketObject);
            return basketObject;
        }

        private IEnumerator ResetRigidBody(BasketObject basketObject) 
        {
            yield return null;
        }
    }
}
