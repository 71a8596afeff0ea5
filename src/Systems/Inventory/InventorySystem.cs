using System;
using System.Collections.Generic;
using LanroTra.Foundation;
using LanroTra.Fridge.Boxes;
using LanroTra.GameData;
using LanroTra.Medias.AudioManagement;
using LanroTra.Shop.Preview.Controllers;
using LanroTra.StorageSystems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Ads;
using LanroTra.UI.Events;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using LanroTra.Systems.InGame.Events;
using LanroTra.Systems.IoC;
using LanroTra.Systems.OneSignal;
using LanroTra.Systems.Socials.Rating.Events;
using UnityEngine;

namespace LanroTra.Systems.Inventory
{
    /// <summary>
    /// Cosmetic inventory for every shop item kind. Owned ids, equipped skins and ad-watch progress
    /// are the saved fields; unlock flags on the item assets are rebuilt from the owned ids after
    /// load.
    /// </summary>
    [DefaultExecutionOrder(DefaultExecutionOrders.InventorySystem)]
    [DisallowMultipleComponent]
    public class InventorySystem : BaseSystem<InventorySystem>
    {
        [SerializeField] private AllShopItemsData allShopItemsData;
        [SerializeField] private ShopItemDataSO[] preBoughtItems;
        [SerializeField] private ShopItemDataSO defaultFridge;
        [SerializeField] private List<ShopItemDataSO> defaultMagnets;
        [SerializeField] private ShopItemDataSO defaultBox;
        [SerializeField] private ShopItemDataSO defaultBasket;
        [SerializeField] private ShopItemDataSO defaultSticker;
        [SerializeField] private CurrencyPanelHandler currencyPanelHandler;
        /// <summary>
        /// Equipped skins are stored as shop item ids and turned into materials, meshes or box
        /// types through GetItem when asked for.
        /// </summary>
        [SavedAs] private string fridgeCurrentSkin;
        [SavedAs] private string boxCurrrentSkin;
        [SavedAs] private string basketCurrentSkin;
        [SavedAs] private string stickerCurrentSkin;
        /// <summary>
        /// The box skin type is saved as an int and cast back to BoxSkinType through
        /// boxCurrentSkinType.
        /// </summary>
        [SavedAs] private int boxCurrentSkinTypeID;
        [SavedAs] private MagnetItems currentMagnets;
        [SavedAs] private BoughtItems playerOwnedItems;
        /// <summary>
        /// ids and counts are parallel lists: counts[i] is the number of ads watched so far for
        /// ids[i]. They must always be added to and removed from together.
        /// </summary>
        [SavedAs] private RewardedItems rewardedAdStackItems;
        private ShopPreviewController _shopPreviewController;

        public string FridgeCurrentSkin { get => fridgeCurrentSkin; set => fridgeCurrentSkin = value; }
        public string BoxCurrentSkin { get => boxCurrrentSkin; set => boxCurrrentSkin = value; }
        public BoxSkinType BoxCurrentSkinType => boxCurrentSkinType;
        public string BasketCurrentSkin { get => basketCurrentSkin; set => basketCurrentSkin = value; }
        public string StickerCurrentSkin { get => stickerCurrentSkin; set => stickerCurrentSkin = value; }
        public MagnetItems CurrentMagnets { get => currentMagnets; set => currentMagnets = value; }
        public RewardedItems RewardedAdStackItems => rewardedAdStackItems;

        [SerializeField]
        private string editorItemBuyID;

        private BoxSkinType boxCurrentSkinType
        {
            get => (BoxSkinType)boxCurrentSkinTypeID;
            set => boxCurrentSkinTypeID = (int)value;
        }

        /// <summary>
        /// Looked up lazily with FindObjectOfType on first use and cached; it stays null if no
        /// preview controller is in the scene.
        /// </summary>
        private ShopPreviewController shopPreviewController
        {
            get
            {
                if (_shopPreviewController == null)
                    _shopPreviewController = FindObjectOfType<ShopPreviewController>();

                return _shopPreviewController;
            }
        }

        #region Monobehaviour

        /// <summary>
        /// Runs before PostLoad. It seeds the owned list when empty, adds the pre-bought items, and
        /// falls back to the default item of each kind when the saved skin is empty or no longer
        /// owned.
        /// </summary>
        public override void SetDefaults()
        {
            CheckAndAssignPlayerOwnedItems();

            for (int i = 0; i < preBoughtItems.Length; i++)
            {
                // This adds without checking, so a pre-bought id already in the list is stored
                // again. Lookups only look for the first match, so repeats do not change results.
                playerOwnedItems.ids.Add(preBoughtItems[i].ShopItemId);
                var item = GetItem(preBoughtItems[i].ShopItemId);

                item.IsUnlocked = true;
            }

            {
                if (string.IsNullOrEmpty(fridgeCurrentSkin) || !IsItemUnlocked(fridgeCurrentSkin))
                {
                    var item = GetItem(defaultFridge.ShopItemId);
                    fridgeCurrentSkin = item.ShopItemId;
                }
            }

            {
                // The box type is reset together with the box skin so the two never point at
                // different items.
                if (string.IsNullOrEmpty(boxCurrrentSkin) || !IsItemUnlocked(boxCurrrentSkin))
                {
                    var item = GetItem(defaultBox.ShopItemId);
                    boxCurrrentSkin = item.ShopItemId;
                    boxCurrentSkinType = item.BoxSkinType;
                }
            }

            {
                if (string.IsNullOrEmpty(basketCurrentSkin) || !IsItemUnlocked(basketCurrentSkin))
                {
                    var item = GetItem(defaultBasket.ShopItemId);
                    basketCurrentSkin = item.ShopItemId;
                }
            }

            {
                if (string.IsNullOrEmpty(stickerCurrentSkin) || !IsItemUnlocked(stickerCurrentSkin))
                {
                    var item = GetItem(defaultSticker.ShopItemId);
                    stickerCurrentSkin = item.ShopItemId;
                }
            }

            {
                // Magnets are one list with one id per slot. They fall back to defaults only when
                // the list is missing or empty, not when single ids are no longer owned.
                if (currentMagnets.ids == null || currentMagnets.ids.Count == 0)
                {
                    currentMagnets.ids = new List<string>();

                    // BuyItem writes to CurrentMagnets.ids by ItemSlotID, so this list needs at
                    // least as many entries as the highest slot id plus one.
                    for (int i = 0; i < defaultMagnets.Count; i++)
                    {
                        var item = GetItem(defaultMagnets[i].ShopItemId);

                        currentMagnets.ids.Add(item.ShopItemId);
                    }
                }
            }
        }

        /// <summary>
        /// Marks every asset whose id is in the owned list as unlocked. It never clears flags, so
        /// an asset that is already unlocked stays unlocked.
        /// </summary>
        public override void PostLoad()
        {
            for (int i = 0; i < allShopItemsData.shopCategoryItems.Count; i++)
            {
                for (int j = 0; j < allShopItemsData.shopCategoryItems[i].ShopItemData.Count; j++)
                {
                    ShopItemDataSO currentShopItem = allShopItemsData.shopCategoryItems[i].ShopItemData[j];

                    for (int k = 0; k < playerOwnedItems.ids.Count; k++)
                        if (playerOwnedItems.ids[k].Equals(currentShopItem.ShopItemId))
                            currentShopItem.IsUnlocked = true;
                }
            }
        }

        public override void Initialize()
        {
            EventSystem.Subscribe<ShopItemBoughtEvent>(OnShopItemBought);
            EventSystem.Subscribe<ShopItemPreviewedEvent>(OnShopItemPreviewed);
            EventSystem.Subscribe<ShopWindowClosedEvent>(OnShopClosed);
            EventSystem.Subscribe<ShopRewardedVideoIncreaseEvent>(OnRewardedVideoIncreasedEvent);

            InGameEventSystem.Subscribe<Shown_AS_СontinueBanner>(OnContinuePromptShown);
        }

        /// <summary>
        /// When nothing is owned yet, items already marked unlocked on their assets become the
        /// starting owned set.
        /// </summary>
        private void CheckAndAssignPlayerOwnedItems()
        {
            // If the player doesn't have any item
            if (playerOwnedItems.ids == null ||
                playerOwnedItems.ids.Count == 0)
            {
                playerOwnedItems.ids = new List<string>();

                for (var i = 0; i < allShopItemsData.shopCategoryItems.Count; i++)
                for (var j = 0; j < allShopItemsData.shopCategoryItems[i].ShopItemData.Count; j++)
                    if (allShopItemsData.shopCategoryItems[i].ShopItemData[j].IsUnlocked)
                    {
                        playerOwnedItems.ids.Add(allShopItemsData.shopCategoryItems[i].ShopItemData[j].ShopItemId);
                    }
            }

            // Only ids is checked; counts is created with it so the two parallel lists exist at
            // the same time.
            if (rewardedAdStackItems.ids == null)
            {
                rewardedAdStackItems.ids = new List<string>();
                rewardedAdStackItems.counts = new List<int>();
            }
        }

        public override void DeInitialize()
        {
            EventSystem.Unsubscribe<ShopItemBoughtEvent>(OnShopItemBought);
            EventSystem.Unsubscribe<ShopItemPreviewedEvent>(OnShopItemPreviewed);
            EventSystem.Unsubscribe<ShopWindowClosedEvent>(OnShopClosed);
            EventSystem.Unsubscribe<ShopRewardedVideoIncreaseEvent>(OnRewardedVideoIncreasedEvent);

            InGameEventSystem.Unsubscribe<Shown_AS_СontinueBanner>(OnContinuePromptShown);
        }

        #endregion

        #region Event Subscriptions

        /// <summary>
        /// Ends any currency preview the shop started, whether or not a purchase happened.
        /// </summary>
        private void OnShopClosed(ShopWindowClosedEvent obj)
        {
            (currencyPanelHandler as ICurrencyPanelHandler).StopPreview();
        }

        /// <summary>
        /// Each rewarded video counts one step toward the item. It is bought only when the last
        /// step is reached.
        /// </summary>
        private void OnRewardedVideoIncreasedEvent(ShopRewardedVideoIncreaseEvent obj)
        {
            BuyRewardedAdItem(obj.ShopItemData.ShopItemId);
        }

        private void OnShopItemPreviewed(ShopItemPreviewedEvent shopItemPreviewedEvent)
        {
            switch (shopItemPreviewedEvent.ShopItemData.ItemType)
            {
                case ShopItemType.Fridge:
                    shopPreviewController.PreviewFridgeMaterial(shopItemPreviewedEvent.ShopItemData);
                    break;
                case ShopItemType.Box:
                    shopPreviewController.PreviewBoxMaterial(shopItemPreviewedEvent.ShopItemData);
                    break;
                case ShopItemType.Basket:
                    shopPreviewController.PreviewBasketMesh(shopItemPreviewedEvent.ShopItemData);
                    break;
                case ShopItemType.Magnets:
                    shopPreviewController.PreviewFridgeMagnet(shopItemPreviewedEvent.ShopItemData);
                    break;
                case ShopItemType.Stickers:
                    shopPreviewController.PreviewSticker(shopItemPreviewedEvent.ShopItemData);
                    break;
            }
        }

        private void OnShopItemBought(ShopItemBoughtEvent obj)
        {
            BuyItem(obj.ShopItemData.ShopItemId);
        }

        #endregion

        #region Buying Methods

        private void Editor_ShowOwnedItems()
        {
            foreach (var id in playerOwnedItems.ids)
            {
                Debug.Log(id);
            }
        }

        private void Editor_ShowRewardedItems()
        {
            for (var i = 0; i < rewardedAdStackItems.ids.Count; i++)
            {
                var rewardedItemAdId = rewardedAdStackItems.ids[i];
                var rewardedItemAdCount = rewardedAdStackItems.counts[i];

                Debug.Log($"{rewardedItemAdId} {rewardedItemAdCount}");
            }
        }

        private void Editor_BuyItem()
        {
            {
                var item = GetItem(editorItemBuyID);
                playerOwnedItems.ids.Add(item.ShopItemId);

                item.IsUnlocked = true;
            }
        }

        private void Editor_BuyRewardedAdItem()
        {
            BuyRewardedAdItem(editorItemBuyID);
        }

        /// <summary>
        /// Adds the id to the owned list, unlocks it and equips it in its kind's slot at once. A
        /// magnet replaces the magnet in its ItemSlotID slot.
        /// </summary>
        private void BuyItem(string itemID)
        {
            playerOwnedItems.ids.Add(itemID);
            var item = GetItem(itemID);

            item.IsUnlocked = true;
            switch (item.ItemType)
            {
                case ShopItemType.Fridge:
                {
                    var shopItem = GetItem(itemID);
                    FridgeCurrentSkin = shopItem.ShopItemId;
                }
                    break;
                case ShopItemType.Box:
                    {
                        var shopItem = GetItem(itemID);
                        BoxCurrentSkin = shopItem.ShopItemId;
                        boxCurrentSkinType = shopItem.BoxSkinType;
                    }
                    break;
                case ShopItemType.Basket:
                {
                    var shopItem = GetItem(itemID);
                    BasketCurrentSkin = shopItem.ShopItemId;
                }
                    break;
                case ShopItemType.Magnets:
                {
                    var shopItem = GetItem(itemID);
                    CurrentMagnets.ids[shopItem.ItemSlotID] = shopItem.ShopItemId;
                }
                    break;
                case ShopItemType.Stickers:
                {
                    var shopItem = GetItem(itemID);
                    StickerCurrentSkin = shopItem.ShopItemId;
                }
                    break;
            }

            // Each purchase publishes a rating request.
            EventSystem.Publish(RequestRatingEvent.Create(RatingRequestEvents.Event_6));
        }

        /// <summary>
        /// Only items already in rewardedAdStackItems make progress; an id that is not listed is
        /// ignored here.
        /// </summary>
        private void BuyRewardedAdItem(string itemID)
        {
            for (var i = 0; i < rewardedAdStackItems.ids.Count; i++)
            {
                if (!rewardedAdStackItems.ids[i].Equals(itemID))
                    continue;

                rewardedAdStackItems.counts[i]++;

                var shopItem = GetItem(itemID);

                // The item is finished when the watched count reaches the number of entries in
                // RewardedAdCosts, e.g. 3 costs means the third ad unlocks it.
                if (rewardedAdStackItems.counts[i] >= shopItem.RewardedAdCosts.Length)
                {
                    // Remove drops the first matching id, which is entry i because the loop
                    // stopped at the first match. counts is removed at i so the lists stay lined
                    // up.
                    rewardedAdStackItems.ids.Remove(itemID);
                    rewardedAdStackItems.counts.RemoveAt(i);

                    // The purchase goes through ShopItemBoughtEvent, so OnShopItemBought runs
                    // BuyItem and equips the item like any other purchase.
                    EventSystem.Publish(ShopItemBoughtEvent.Create(shopItem));
                }
                break;
            }
        }

        #endregion

        public bool IsItemUnlocked(string itemID)
        {
            for (int i = 0; i < playerOwnedItems.ids.Count; i++)
            {
                if (playerOwnedItems.ids[i].Equals(itemID))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns -1 when the item has no tracked ad progress.
        /// </summary>
        public int GetRewardedItemAdCount(string itemID)
        {
            for (int i = 0; i < rewardedAdStackItems.ids.Count; i++)
            {
                if (rewardedAdStackItems.ids[i].Equals(itemID))
                {
                    return rewardedAdStackItems.counts[i];
                }
            }

            return -1;
        }

        /// <summary>
        /// Searches every category in order and returns the first item with a matching id, or null
        /// if none matches.
        /// </summary>
        public ShopItemDataSO GetItem(string itemId)
        {
            for (var i = 0; i < allShopItemsData.shopCategoryItems.Count; i++)
            {
                var item = allShopItemsData.shopCategoryItems[i].ShopItemData.Find(x => x.ShopItemId.Equals(itemId));

                if (item == null) continue;

                return item;
            }

            return null;
        }

        /// <summary>
        /// Picks a random item of the given kind. Default magnets are rerolled up to 10 times; if
        /// every try lands on a default, null is returned.
        /// </summary>
        public ShopItemDataSO GetSpecificTypeRandomItem(ShopItemType shopItemType)
        {
            const int tryAmount = 10;
            for (int i = 0; i < tryAmount; i++)
            {
                // Find returns null when no category has this type, and reading ShopItemData then
                // throws. The ?. only guards against a missing category list.
                var allItems = allShopItemsData.shopCategoryItems?.Find(x => x.ItemType.Equals(shopItemType)).ShopItemData;

                if (allItems != null)
                {
                    // The upper bound of the int overload is exclusive, so the index is always a
                    // valid position.
                    var itemIndex = UnityEngine.Random.Range(0, allItems.Count);

                    // If the selected item is default
                    if (shopItemType == ShopItemType.Magnets)
                    {
                        var isItemDefault = false;
                        foreach (var itemBase in defaultMagnets)
                        {
                            // Defaults are matched by asset name, not by shop item id.
                            if (itemBase.name.Equals(allItems[itemIndex].name))
                            {
                                isItemDefault = true;
                                break;
                            }
                        }

                        if (isItemDefault) continue;
                    }
                    return allItems[itemIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// A null or empty id means the equipped fridge skin; any other id previews that item
        /// instead.
        /// </summary>
        public Material[] GetCurrentFridgeSkin(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? FridgeCurrentSkin : id;
            return GetItem(idMat).Materials;
        }

        public Material[] GetCurrentBoxMaterials(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? BoxCurrentSkin : id;
            return GetItem(idMat).Materials;
        }

        public Mesh GetCurrentBasketMesh(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? BasketCurrentSkin : id;
            return GetItem(idMat).Mesh;
        }

        public BoxSkinType GetCurrentBoxSkinType(string id = null)
        {
            string idMat;

            idMat = string.IsNullOrEmpty(id) ? BoxCurrentSkin : id;
            return GetItem(idMat).BoxSkinType;
        }

        /// <summary>
        /// Only the first material of a sticker item is used.
        /// </summary>
        public Material GetCurrentSticker(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? StickerCurrentSkin : id;
            return GetItem(idMat).Materials[0];
        }

        public List<string> GetMangnets()
        {
            return CurrentMagnets.ids;
        }

        [System.Serializable]
        public class BoughtItems
        {
            public List<string> ids;
        }

        [System.Serializable]
        public class RewardedItems
        {
            public List<string> ids;
            public List<int> counts;
        }

        [System.Serializable]
        public class MagnetItems
        {
            public List<string> ids;
        }
    }
}
