using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels.Events;
using UnityEngine;
using LanroTra.Systems.BasketManager;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;

namespace LanroTra.Baskets
{
    /// <summary>
    /// Swaps the basket's mesh and material to match the skin of the basket the BasketController
    /// currently has selected.
    /// </summary>
    public class BasketMeshController : MonoBehaviour
    {
        private InventorySystem _inventorySystem;
        
        [SerializeField]
        private MeshFilter basketMeshFilter;
        [SerializeField]
        private MeshRenderer basketMeshRenderer;
        
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        
        /// <summary>
        /// Resolved from SystemHub on first use and cached, so the lookup runs at most once while
        /// it returns non-null.
        /// </summary>
        private InventorySystem inventorySystem => _inventorySystem ??= SystemHub.Get<InventorySystem>();

        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= SystemHub.Get<RemoteConfigurationSystem>();           
        
        private bool IsSkinShopActive => remoteConfigurationSystem.IsFeatureEnable(FeatureKeys.SKIN_SHOP);
        
        /// <summary>
        /// Listeners are added on enable and removed on disable, so a disabled basket ignores level
        /// loads and skin changes.
        /// </summary>
        private void OnEnable()
        {
            EventSystem.Instance.AddListener<LevelLoadedEvent>(OnLevelLoaded);
            EventSystem.Instance.AddListener<BasketSkinChangeEvent>(OnBasketChange);
        }

        private void OnDisable()
        {
            EventSystem.Instance.RemoveListener<LevelLoadedEvent>(OnLevelLoaded);
            EventSystem.Instance.RemoveListener<BasketSkinChangeEvent>(OnBasketChange);
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            SetMesh();
        }
        
        /// <summary>
        /// Skin change events without IsBasketChanged set leave the current mesh untouched.
        /// </summary>
        private void OnBasketChange(BasketSkinChangeEvent obj)
        {
            if(obj.IsBasketChanged)
                SetMesh();
        }
        
        /// <summary>
        /// Requires an object tagged "BasketController" carrying a BasketController, and a SkinID
        /// that indexes into Skins.
        /// </summary>
        public void SetMesh()
        {
            BasketController basketController = GameObject.FindWithTag("BasketController").GetComponent<BasketController>();
                // The skin's ContentPrefab must carry both a MeshFilter and a MeshRenderer; their
                // shared mesh and material are read from it.
                basketMeshFilter.mesh = inventorySystem.SkinContentDataLibrary.Skins[basketController.SelectedBasketData.SkinID].ContentPrefab.GetComponent<MeshFilter>().sharedMesh;
                basketMeshRenderer.material = inventorySystem.SkinContentDataLibrary.Skins[basketController.SelectedBasketData.SkinID].ContentPrefab.GetComponent<MeshRenderer>().sharedMaterial;
        }
    }
}
