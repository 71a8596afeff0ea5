/*
 * Sets the box's materials and mesh from the current level number and the owned box skin. A level
 * load applies the skin only when the remote skin-shop flag is on, while a BoxSkinChangeEvent
 * always applies it. SetBoxOpen swaps every material slot to an open set when the remote open-box
 * flag is on, and SetBoxClosed puts the skin back.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;
using UnityEngine;
using BralelixLib.Utilities;

namespace LanroTra.Fridge.Boxes
{
    public class BoxMeshController : MonoBehaviour
    {
        private InventorySystem _inventorySystem;
        /// <summary>
        /// Resolved from InventorySystem.Instance on first use and cached; the remote config below
        /// is cached the same way.
        /// </summary>
        private InventorySystem inventorySystem => _inventorySystem ?? (_inventorySystem = InventorySystem.Instance);

        [SerializeField] private MeshRenderer boxMeshRenderer;
        [SerializeField] private MeshFilter boxMeshFilter;
        [SerializeField] private List<Mesh> meshList;
        [SerializeField] private Material[] normalMat;
        [SerializeField] private Material[] openMat;

        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ?? (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);
        
        private bool IsSkinShopActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);
        private bool isOpenBoxActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.OpenBoxActive);
        
        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<BoxSkinChangeEvent>(OnBoxChange);
        }
        
        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<BoxSkinChangeEvent>(OnBoxChange);
        }
        
        //Set box skin
        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            if (!IsSkinShopActive)
                return;

            SetBoxSkin();
        }
        private void OnBoxChange(BoxSkinChangeEvent obj)
        {
            SetBoxSkin();
        }
        /// <summary>
        /// Fills the first four material slots, so the renderer must have at least four. With two
        /// or more normal materials, the level picks one in turn, as SetBoxOpen does.
        /// </summary>
        public void SetBoxSkin()
        {
            var currentLevel = LevelSystem.Instance.CurrentLevelNumber;
            // The renderer's array is changed here and only takes effect when it is assigned back
            // below.
            var materials = boxMeshRenderer.materials;

            for (var i = 0; i < 4; i++)
            {
                if (normalMat.Length < 2)
                    materials[i] = normalMat[0];
                else
                    materials[i] = normalMat[currentLevel % normalMat.Length];
            }

            boxMeshRenderer.materials = materials;
            boxMeshFilter.mesh = GetCurrentMesh();
        }

        private Mesh GetCurrentMesh()
        {
            // The skin enum value indexes meshList. An index past the end or a null slot falls
            // back to meshList[0], so skin 5 with four meshes gives meshList[0].
            var currentIndex = (int)inventorySystem.BoxCurrentSkinType;
            
            if (currentIndex < meshList.Count)
                if (meshList[currentIndex] == null)
                    return meshList[0];
                else
                    return meshList[currentIndex];
            else
                return meshList[0];
        }

        //Set box open
        public void SetBoxOpen()
        {
            if (!isOpenBoxActive)
                return;

            var materials = boxMeshRenderer.materials;

            for (var i = 0; i < materials.Length; i++)
            {
                if (openMat.Length < 2)
                    materials[i] = openMat[0];
                else
                    materials[i] = openMat[LevelSystem.Instance.CurrentLevelNumber % 3];
            }

            boxMeshRenderer.materials = materials;
        }

        public void SetBoxClosed()
        {
            // Reapplies the skin whatever the skin-shop flag says, so closing always restores the
            // normal materials and mesh.
            SetBoxSkin();
        }
    }
}
