/*
 * Keeps a box's sticker in step with the inventory. The sticker material follows
 * InventorySystem.GetCurrentSticker, and its local transform follows the current box skin. The
 * skin-change handler is always registered. The handlers for sticker changes and level loads are
 * wired only when remote config enables the skin shop.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Fridge.Boxes
{
    public class BoxStickerController : MonoBehaviour
    {
        [SerializeField] private List<TransformData> stickerTransformData;
        [SerializeField] private MeshRenderer sticker;
        private InventorySystem _inventorySystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private InventorySystem inventorySystem => _inventorySystem ??= InventorySystem.Instance; 
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance; 
        private bool IsSkinShopActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);
        
        private void OnEnable()
        {
            EventManager.RegisterHandler<BoxSkinChangeEvent>(OnBoxSkinChanged);
            // With the skin shop off, the material is never set here, and only the transform
            // reacts to skin changes.
            if (!IsSkinShopActive) return;
            SetSticker();
            EventManager.RegisterHandler<StickerChangeEvent>(OnStickerChange);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<BoxSkinChangeEvent>(OnBoxSkinChanged);
            // Mirrors the split in OnEnable, unregistering the two sticker handlers only when the
            // flag reads true.
            if (!IsSkinShopActive) return;
            EventManager.UnregisterHandler<StickerChangeEvent>(OnStickerChange);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnBoxSkinChanged(BoxSkinChangeEvent obj)
        {
             // The transform moves only when this event arrives; enabling the object does not
             // apply it.
             UpdateStickerTransform(inventorySystem.BoxCurrentSkinType);
        }
        

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            SetSticker();
        }

        private void OnStickerChange(StickerChangeEvent obj)
        {
            SetSticker();
        }

        public void SetSticker()
        {
            sticker.material = inventorySystem.GetCurrentSticker();
        }

        private void UpdateStickerTransform(BoxSkinType boxSkinType)
        {
            // The list is indexed by the skin enum's integer value, so it needs an entry at each
            // value in use. A skin valued 2 takes the third entry, and a value past the end
            // throws.
            sticker.transform.localPosition = stickerTransformData[(int)boxSkinType].position;
            sticker.transform.localRotation = stickerTransformData[(int)boxSkinType].rotation;
            sticker.transform.localScale = stickerTransformData[(int)boxSkinType].localScale;
        }
    }
}
