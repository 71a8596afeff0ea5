/*
 * Pool controller that spawns and despawns grid pieces in response to events. Initialize registers
 * the spawn and despawn handlers and DeInitialize removes them, so the two calls must be paired.
 * On spawn it reads position lists and a pitch value from remote config and takes the prefab from
 * the event. It then places and fills a container and passes it back through the event and the
 * caller's item list. On despawn it hides the piece, notifies the box grid, removes the piece's
 * transform data and drops it from the list.
 */
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Levels;
using LanroTra.Fridge.Boxes;
using LanroTra.Utility.HelperClasses;
using System.Collections.Generic;
using UnityEngine;


namespace LanroTra.ObjectToFill.Pool
{
    public class ObjectPoolManager : BaseInGamePoolController<ObjectGridDataContainer>
    {
        #region variable
        /// <summary>
        /// Prefab set as the pool's default in Initialize; each spawn event then replaces _prefab
        /// with the event's own container.
        /// </summary>
        [SerializeField] private ObjectGridDataContainer _objectGridDataContainerPrefab;

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                {
                    _remoteConfigurationSystem = Gybe.GetSystem<RemoteConfigurationSystem>();
                }
                return _remoteConfigurationSystem;
            }
        }

        private LevelSystem _levelSystem;
        private LevelSystem levelSystem
        {
            get
            {
                if(_levelSystem == null)
                {
                    _levelSystem = Gybe.GetSystem<LevelSystem>();
                }
                return _levelSystem;
            }
        }

        #endregion variable

        #region Initialization

        public override void Initialize()
        {
            base.Initialize();
            _prefab = _objectGridDataContainerPrefab;
            // Handlers are attached only after base setup and the prefab assignment, so the pool
            // is ready before any spawn event is handled.
            EventManager.RegisterHandler<SpawnObjectPoolableEvent>(OnSpawnObjectPoolable);
            EventManager.RegisterHandler<DespawnObjectPoolableEvent>(OnDespawnObjectPoolable);

        }

        public override void DeInitialize()
        {
            base.DeInitialize();
            EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawnObjectPoolable);
            EventManager.UnregisterHandler<DespawnObjectPoolableEvent>(OnDespawnObjectPoolable);
        }
        #endregion Initialization

        #region Spawn Despawn
        private void OnSpawnObjectPoolable(SpawnObjectPoolableEvent spawnObjectPoolableEvent)
        {
            // Config lists are fetched on every spawn, so a remote change affects the next piece
            // placed.
            var x = remoteConfigurationSystem.GetIntList(RemoteConfigKeys.ObjectPoolPositionXKey);
            var y = remoteConfigurationSystem.GetIntList(RemoteConfigKeys.ObjectPoolPositionYKey);
            var z = remoteConfigurationSystem.GetIntList(RemoteConfigKeys.ObjectPoolPositionZKey);
            // The float is truncated toward zero by the int cast, so 2.9 gives 2 and -1.5 gives
            // -1.
            var pitch = (int)remoteConfigurationSystem.GetFloat(RemoteConfigKeys.ObjectPoolPitchConsKey, 0);

            // The piece is spawned from the prefab of the object in hand.
            _prefab = spawnObjectPoolableEvent.ObjectGridDataContainer;
            var objectGridDataContainer = SpawnObjectPoolData(spawnObjectPoolableEvent.TransformData, spawnObjectPoolableEvent.TransformData.rotation, spawnObjectPoolableEvent.ParentTransform, x, y, z, pitch, spawnObjectPoolableEvent.BaseBoxGrid, spawnObjectPoolableEvent.ObjectMesh, spawnObjectPoolableEvent.ObjectID);
            // Handlers return nothing, so the new container is written back onto the event, where
            // whoever raised it can read it.
            spawnObjectPoolableEvent.spawnedGridDataContainer = objectGridDataContainer;
            spawnObjectPoolableEvent.itemList.Add(objectGridDataContainer);
        }
        private void OnDespawnObjectPoolable(DespawnObjectPoolableEvent despawnObjetPoolableEvent)
        {
            var objectPoolableList = despawnObjetPoolableEvent.itemList;

            // A container missing from the list is ignored, so despawning the same piece twice
            // does nothing after the first time.
            var objectIndex = objectPoolableList.IndexOf(despawnObjetPoolableEvent.ObjectGridDataContainer);
            if (objectIndex == -1)
                return;

            var objectPoolable = objectPoolableList[objectIndex];

            // The piece is hidden with SetActive(false) rather than destroyed.
            objectPoolable.gameObject.SetActive(false);
            despawnObjetPoolableEvent.boxGrid.OnDespawnObject(despawnObjetPoolableEvent.ObjectGridDataContainer);
            // The piece's transformDataList entries are removed from the box grid before the piece
            // leaves the item list.
            despawnObjetPoolableEvent.boxGrid.RemoveTransformDataList(objectPoolable.transformDataList);
            objectPoolableList.Remove(objectPoolable);
        }
        #endregion Spawn Despawn

        #region Methods

        /// <summary>
        /// The rotation comes in as its own argument, although the spawn handler passes
        /// TransformData.rotation here.
        /// </summary>
        private ObjectGridDataContainer SpawnObjectPoolData(TransformData transformData, Quaternion rotation, Transform parentTransform, List<int> x, List<int> y, List<int> z, int pitchCons, BaseBoxGrid baseBoxGrid, Mesh objectMesh, int id)
        {
            var objectGridDataContainer = Spawn(_prefab, parentTransform, true);
            // Position, rotation and scale are set as local values, so TransformData is read
            // relative to parentTransform.
            objectGridDataContainer.transform.localPosition = transformData.position;
            objectGridDataContainer.transform.localRotation = rotation;
            objectGridDataContainer.transform.localScale = transformData.localScale;
            // LoadResource runs after the transform is set, so the container already has its final
            // local placement when it loads.
            objectGridDataContainer.LoadResource(x, y, z, pitchCons, transformData, baseBoxGrid, objectMesh, id);
            return objectGridDataContainer;
        }
        #endregion Methods
    }
}
