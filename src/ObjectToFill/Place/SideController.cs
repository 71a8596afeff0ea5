/*
 * Base for one side of the box. On enable it caches its BoxCollider and subscribes to object picks
 * and spawn toggles. A pick disables that collider, and a toggle copies the despawn flag.
 * Subclasses map hit points to grid coordinates through ProjectGridPosition, which reads
 * baseBoxGrid, so SetGrid must be called before projecting.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Fridge.Events;
using UnityEngine;
using LanroTra.Utilities;
using LanroTra.ObjectToFill.Events;
using LanroTra.Fridge.Boxes;
using LanroTra.InputControl.Events;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.UIGrid.Events;

namespace LanroTra.ObjectToFill.Place
{
    public abstract class SideController : MonoBehaviour
    {
        /// <summary>
        /// Assigned only through SetGrid; ProjectGridPosition in subclasses reads its transform.
        /// </summary>
        protected BaseBoxGrid baseBoxGrid;
        protected ObjectGridDataContainer objectGridDataContainer;
        protected BoxCollider boxColldier;
        protected bool despawn;
        /// <summary>
        /// The cell size along each axis, and the side's input colliders.
        /// </summary>
        [SerializeField] protected float xGrid = 1;
        [SerializeField] protected float yGrid = 1;
        [SerializeField] protected float zGrid = 1;
        [SerializeField] protected List<BoxCollider> Colliders = new List<BoxCollider>();
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();
        protected bool secondInput => remoteConfigurationSystem.GetBool("SecondInput");

        private void OnEnable()
        {
            InternalInitiaize();
        }

        private void OnDisable()
        {
            InternalDeinitilize();
        }


        /// <summary>
        /// An override must call this base method, as RightSideController does; otherwise the
        /// collider is not cached and the handlers are never registered.
        /// </summary>
        protected virtual void InternalInitiaize()
        {
            boxColldier = gameObject.GetComponent<BoxCollider>();
            EventManager.RegisterHandler<ObjectPickEvent>(OnObjectPick);
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggle);
        }

        protected virtual void InternalDeinitilize()
        {
            EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPick);
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggle);
        }

        public void SetGrid(BaseBoxGrid BaseBoxGrid)
        {
            baseBoxGrid = BaseBoxGrid;
        }

        public abstract Vector3 ProjectGridPosition(Vector3 point);

        private IEnumerator ColliderOpenClose()
        {
            boxColldier.isTrigger = false;
            yield return null;
            yield return null;
            yield return null;
            boxColldier.isTrigger = true;
        }

        private void OnObjectPick(ObjectPickEvent obj)
        {
            // Nothing in this class enables the collider again once a pick has disabled it.
            boxColldier.enabled = false;
        }

        private void OnToggle(ToggleSpawnEvent toggleSpawnEvent)
        {
            // Mirrors the flag ObjectSpawnManager keeps for the same event.
            despawn = toggleSpawnEvent.IsDespawnAvalible;
        }
    }
}
