/*
 * Keeps the basket's mesh in step with the equipped basket skin. While the component is enabled it
 * listens for level loads and skin changes, and on either it copies the mesh that the inventory
 * system reports into the serialized mesh filter. A level load always triggers the copy; a skin
 * change triggers it only when the event says the basket changed.
 */
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels.Events;
using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;

namespace LanroTra.Baskets
{
    public class BasketMeshController : MonoBehaviour
    {
        private InventorySystem _inventorySystem;
        
        [SerializeField]
        private MeshFilter basketMeshFilter;
        [SerializeField]
        private MeshRenderer basketMeshRenderer;
        
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        
        /// <summary>
        /// The ??= caches the singleton after the first non-null read, but while Instance is still
        /// null each access looks it up again.
        /// </summary>
        private InventorySystem inventorySystem => _inventorySystem ??= InventorySystem.Instance;

        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;           
        
        private bool IsSkinShopActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);
        
        private void OnEnable()
        {
            // These registrations are paired with the removals in OnDisable, so a disabled or
            // destroyed component gets no events.
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<BasketSkinChangeEvent>(OnBasketChange);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<BasketSkinChangeEvent>(OnBasketChange);
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            SetMesh();
        }
        
        private void OnBasketChange(BasketSkinChangeEvent obj)
        {
            // A skin change event with IsBasketChanged false leaves the current mesh in place.
            if(obj.IsBasketChanged)
                SetMesh();
        }
        
        /// <summary>
        /// The basket wears the mesh of the equipped basket skin.
        /// </summary>
        public void SetMesh()
        {
                basketMeshFilter.mesh = inventorySystem.GetCurrentBasketMesh();
        }
    }
}
