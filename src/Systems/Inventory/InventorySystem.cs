/*
 * Keeps the player's owned shop items, the skin equipped in each slot and the rewarded-video
 * progress toward items, and turns shop preview and purchase events into changes to that state.
 * SetDefaults fills the owned ids and puts default skins into slots that are empty or hold an
 * unowned item. PostLoad copies ownership onto the shared item data assets as their IsUnlocked
 * flag. Initialize subscribes to the shop events, and DeInitialize unsubscribes from them. A
 * purchase adds the id to the owned list, flags the asset, equips it and sends the slot's change
 * event. A rewarded item is bought once enough videos have been counted for it.
 */
using System;
using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.Shop.Preview.Controllers;
using LanroTra.RateUs.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using LanroTra.UI.Events;
using LanroTra.UI.Shop;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using UnityEngine;

namespace LanroTra.Systems.Inventory
{
    [DefaultExecutionOrder(ExecutionOrders.INVENTORY_SYSTEM)]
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
        /// The items bought with rewarded videos, whose watched counts are kept.
        /// </summary>
        [SerializeField] private RewardedShopItemDataContainer rewardedShopItemDataContainer;
        /// <summary>
        /// These saved fields hold item ids. An empty or unowned id makes SetDefaults put the
        /// slot's default item back.
        /// </summary>
        [SavedAs] private string fridgeCurrentSkin;
        [SavedAs] private string boxCurrrentSkin;
        [SavedAs] private string basketCurrentSkin;
        [SavedAs] private string stickerCurrentSkin;
        /// <summary>
        /// The box skin type is saved as its integer value and read back through
        /// boxCurrentSkinType.
        /// </summary>
        [SavedAs] private int boxCurrentSkinTypeID;
        [SavedAs] private MagnetItems currentMagnets = new MagnetItems();
        /// <summary>
        /// Owned item ids. IsItemUnlocked searches this list, and PostLoad sets each asset's
        /// IsUnlocked flag from it.
        /// </summary>
        [SavedAs] private BoughtItems playerOwnedItems = new BoughtItems();
        /// <summary>
        /// Parallel lists: counts[i] is the number of videos watched for ids[i], and both entries
        /// are removed together when the item is earned.
        /// </summary>
        [SavedAs] private RewardedItems rewardedAdStackItems = new RewardedItems();
        private ShopPreviewController _shopPreviewController;

        public string FridgeCurrentSkin { get => fridgeCurrentSkin; set => fridgeCurrentSkin = value; }
        public string BoxCurrentSkin { get => boxCurrrentSkin; set => boxCurrrentSkin = value; }
        public BoxSkinType BoxCurrentSkinType => boxCurrentSkinType;
        public string BasketCurrentSkin { get => basketCurrentSkin; set => basketCurrentSkin = value; }
        public string StickerCurrentSkin { get => stickerCurrentSkin; set => stickerCurrentSkin = value; }
        public MagnetItems CurrentMagnets { get => currentMagnets; set => currentMagnets = value; }
        public RewardedItems RewardedAdStackItems => rewardedAdStackItems;

        /// <summary>
        /// Item id used by the Editor_ helper methods to buy an item by hand.
        /// </summary>
        [SerializeField]
        private string editorItemBuyID;

        /// <summary>
        /// Casting in both directions keeps the saved integer and the enum in step, so setting the
        /// type here also updates the saved value.
        /// </summary>
        private BoxSkinType boxCurrentSkinType
        {
            get => (BoxSkinType)boxCurrentSkinTypeID;
            set => boxCurrentSkinTypeID = (int)value;
        }

        /// <summary>
        /// Found in the scene on first use and cached; it is looked up again if that object has
        /// been destroyed.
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

        public override void SetDefaults()
        {
            // Owned ids are seeded first so that the IsItemUnlocked checks below can see them.
            CheckAndAssignPlayerOwnedItems();

            // Pre-bought items are always added to the owned list and flagged unlocked, whether or
            // not they were already there.
            for (int i = 0; i < preBoughtItems.Length; i++)
            {
                playerOwnedItems.ids.Add(preBoughtItems[i].ItemID);
                var item = GetItem(preBoughtItems[i].ItemID);

                item.IsUnlocked = true;
            }

            {
                // Each slot keeps its saved skin only if the id is set and owned; otherwise it
                // takes the slot's default item. For example, a saved fridge id that is missing
                // from the owned list is replaced by defaultFridge.
                if (string.IsNullOrEmpty(fridgeCurrentSkin) || !IsItemUnlocked(fridgeCurrentSkin))
                {
                    var item = GetItem(defaultFridge.ItemID);
                    fridgeCurrentSkin = item.ItemID;
                }
            }

            {
                if (string.IsNullOrEmpty(boxCurrrentSkin) || !IsItemUnlocked(boxCurrrentSkin))
                {
                    var item = GetItem(defaultBox.ItemID);
                    boxCurrrentSkin = item.ItemID;
                    // The box slot also resets its skin type to match the default box.
                    boxCurrentSkinType = item.BoxSkinType;
                }
            }

            {
                if (string.IsNullOrEmpty(basketCurrentSkin) || !IsItemUnlocked(basketCurrentSkin))
                {
                    var item = GetItem(defaultBasket.ItemID);
                    basketCurrentSkin = item.ItemID;
                }
            }

            {
                if (string.IsNullOrEmpty(stickerCurrentSkin) || !IsItemUnlocked(stickerCurrentSkin))
                {
                    var item = GetItem(defaultSticker.ItemID);
                    stickerCurrentSkin = item.ItemID;
                }
            }

            {
                // Magnets are reset only when no magnet ids are saved; saved magnet ids are not
                // checked for ownership.
                if (currentMagnets.ids == null || currentMagnets.ids.Count == 0)
                {
                    currentMagnets.ids = new List<string>();

                    for (int i = 0; i < defaultMagnets.Count; i++)
                    {
                        var item = GetItem(defaultMagnets[i].ItemID);

                        currentMagnets.ids.Add(item.ItemID);
                    }
                }
            }
        }

        public override void PostLoad()
        {
            // Every catalogue item whose id is in the owned list gets IsUnlocked set to true.
            // Items not in the list are left as they are.
            for (int i = 0; i < allShopItemsData.GetDataList().Count; i++)
            {
                {
                    ShopItemDataSO currentShopItem = allShopItemsData.GetDataList()[i];

                    for (int k = 0; k < playerOwnedItems.ids.Count; k++)
                        if (playerOwnedItems.ids[k].Equals(currentShopItem.ItemID))
                            currentShopItem.IsUnlocked = true;
                }
            }
        }

        public override void Initialize()
        {
            EventManager.RegisterHandler<ShopItemBoughtEvent>(OnShopItemBought);
            EventManager.RegisterHandler<ShopItemPreviewedEvent>(OnShopItemPreviewed);
            EventManager.RegisterHandler<ShopWindowClosedEvent>(OnShopClosed);
            EventManager.RegisterHandler<ShopRewardedVideoIncreaseEvent>(OnRewardedVideoIncreasedEvent);
        }

        /// <summary>
        /// When no owned ids are saved, ownership is taken from the catalogue items already flagged
        /// IsUnlocked. Then every rewarded item that is neither owned nor tracked gets a count of
        /// 0. Items added later start tracking this way, and existing counts are kept.
        /// </summary>
        private void CheckAndAssignPlayerOwnedItems()
        {
            // If the player doesn't have any item
            if (playerOwnedItems.ids == null ||
                playerOwnedItems.ids.Count == 0)
            {
                playerOwnedItems.ids = new List<string>();

                for (var i = 0; i < allShopItemsData.GetDataList().Count; i++)
                    if (allShopItemsData.GetDataList()[i].IsUnlocked)
                    {
                        playerOwnedItems.ids.Add(allShopItemsData.GetDataList()[i].ItemID);
                    }
            }

            // Both lists are created together when ids is missing, so their indexes stay paired.
            if (rewardedAdStackItems.ids == null)
            {
                rewardedAdStackItems.ids = new List<string>();
                rewardedAdStackItems.counts = new List<int>();
            }

            // Each rewarded item not owned yet starts its count at 0.
            foreach (var rarity in rewardedShopItemDataContainer.RewardedShopItemDataContainter)
            foreach (var rewardedItem in rarity.ShopItemDatas)
                if (!IsItemUnlocked(rewardedItem.ItemID) && !rewardedAdStackItems.ids.Contains(rewardedItem.ItemID))
                {
                    rewardedAdStackItems.ids.Add(rewardedItem.ItemID);
                    rewardedAdStackItems.counts.Add(0);
                }
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
            // These calls match the four handlers registered in Initialize, one for one.
            EventManager.UnregisterHandler<ShopItemBoughtEvent>(OnShopItemBought);
            EventManager.UnregisterHandler<ShopItemPreviewedEvent>(OnShopItemPreviewed);
            EventManager.UnregisterHandler<ShopWindowClosedEvent>(OnShopClosed);
            EventManager.UnregisterHandler<ShopRewardedVideoIncreaseEvent>(OnRewardedVideoIncreasedEvent);
        }

        #endregion

        #region Event Subscriptions

        private void OnShopClosed(ShopWindowClosedEvent obj)
        {
            (currencyPanelHandler as ICurrencyPanelHandler).StopPreview();
        }

        private void OnRewardedVideoIncreasedEvent(ShopRewardedVideoIncreaseEvent obj)
        {
            BuyRewardedAdItem(obj.ItemID);
        }

        private void OnShopItemPreviewed(ShopItemPreviewedEvent shopItemPreviewedEvent)
        {
            // The preview call is chosen by item type; a type with no case is not previewed.
            var shopItemData = GetItem(shopItemPreviewedEvent.ItemID);
            switch (shopItemData.ItemType)
            {
                case ShopItemType.Fridge:
                    shopPreviewController.PreviewFridgeMaterial(shopItemData);
                    break;
                case ShopItemType.Box:
                    shopPreviewController.PreviewBoxMaterial(shopItemData);
                    break;
                case ShopItemType.Basket:
                    shopPreviewController.PreviewBasketMesh(shopItemData);
                    break;
                case ShopItemType.Magnet:
                    shopPreviewController.PreviewFridgeMagnet(shopItemData);
                    break;
                case ShopItemType.Sticker:
                    shopPreviewController.PreviewSticker(shopItemData);
                    break;
            }
        }

        private void OnShopItemBought(ShopItemBoughtEvent obj)
        {
            BuyItem(obj.ShopItemData.ItemID);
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

        /// <summary>
        /// Marks editorItemBuyID as owned and unlocked, without equipping it or sending any event.
        /// </summary>
        private void Editor_BuyItem()
        {
            {
                var item = GetItem(editorItemBuyID);
                playerOwnedItems.ids.Add(item.ItemID);

                item.IsUnlocked = true;
            }
        }

        private void Editor_BuyRewardedAdItem()
        {
            BuyRewardedAdItem(editorItemBuyID);
        }

        /// <summary>
        /// Adds the id to the owned list, flags the asset unlocked, equips the item at once through
        /// SetItemToInventory, and then sends a rate-us request.
        /// </summary>
        private void BuyItem(string itemID)
        {
            playerOwnedItems.ids.Add(itemID);
            var item = GetItem(itemID);

            item.IsUnlocked = true;
            SetItemToInventory(itemID);

            EventManager.Send(RequestRateUsEvent.Create());
        }

        /// <summary>
        /// Equips an owned item in its kind's slot, and tells the objects in play that wear it.
        /// </summary>
        public void SetItemToInventory(string itemID)
        {
            var item = GetItem(itemID);
            // Each case stores the id in its slot and sends that slot's change event, so objects
            // wearing that slot can refresh.
            switch (item.ItemType)
            {
                case ShopItemType.Fridge:
                {
                    var shopItem = GetItem(itemID);
                    FridgeCurrentSkin = shopItem.ItemID;
                    EventManager.Send(FridgeSkinChangeEvent.Create());
                }
                    break;
                case ShopItemType.Box:
                    {
                        var shopItem = GetItem(itemID);
                        BoxCurrentSkin = shopItem.ItemID;
                        // The box slot also records the item's BoxSkinType.
                        boxCurrentSkinType = shopItem.BoxSkinType;
                        EventManager.Send(BoxSkinChangeEvent.Create());
                    }
                    break;
                case ShopItemType.Basket:
                {
                    var shopItem = GetItem(itemID);
                    BasketCurrentSkin = shopItem.ItemID;
                    EventManager.Send(BasketSkinChangeEvent.Create(true));
                }
                    break;
                case ShopItemType.Magnet:
                {
                    var shopItem = GetItem(itemID);
                    // A magnet replaces the entry at its ItemSlotID, so that index must already
                    // exist in CurrentMagnets.ids, as SetDefaults ensures by filling the list from
                    // defaultMagnets.
                    CurrentMagnets.ids[shopItem.ItemSlotID] = shopItem.ItemID;
                    EventManager.Send(MagnetChangeEvent.Create());
                }
                    break;
                case ShopItemType.Sticker:
                {
                    var shopItem = GetItem(itemID);
                    StickerCurrentSkin = shopItem.ItemID;
                    EventManager.Send(StickerChangeEvent.Create());
                }
                    break;
            }
        }

        /// <summary>
        /// Adds one watched video to the item's count. When the count reaches the number of entries
        /// in RewardedAdCosts, the item is dropped from tracking and a ShopItemBoughtEvent is sent,
        /// which OnShopItemBought turns into BuyItem. For example, with three costs the third call
        /// raises the count from 2 to 3, and 3 &gt;= 3 completes the purchase. An id that is not
        /// tracked changes nothing.
        /// </summary>
        private void BuyRewardedAdItem(string itemID)
        {
            for (var i = 0; i < rewardedAdStackItems.ids.Count; i++)
            {
                if (!rewardedAdStackItems.ids[i].Equals(itemID))
                    continue;

                rewardedAdStackItems.counts[i]++;

                var shopItem = GetItem(itemID);

                if (rewardedAdStackItems.counts[i] >= shopItem.RewardedAdCosts.Length)
                {
                    // Remove drops the first matching id. That is index i, because the loop stops
                    // at the first match, so both lists stay aligned.
                    rewardedAdStackItems.ids.Remove(itemID);
                    rewardedAdStackItems.counts.RemoveAt(i);

                    EventManager.Send(ShopItemBoughtEvent.Create(shopItem));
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
        /// Returns the watched count for a tracked rewarded item, or -1 when the id is not tracked,
        /// as happens once the item is owned.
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

        public ShopItemDataSO GetItem(string itemId)
        {
            return allShopItemsData.GetData(itemId);
        }

        /// <summary>
        /// Picks a random catalogue item of the given type. When a magnet is drawn that is one of
        /// the default magnets, it tries again, up to 10 draws in all. Returns null if every draw
        /// fails.
        /// </summary>
        public ShopItemDataSO GetSpecificTypeRandomItem(ShopItemType shopItemType)
        {
            const int tryAmount = 10;
            for (int i = 0; i < tryAmount; i++)
            {
                var allItems = allShopItemsData.GetDataList()?.FindAll(x => x.ItemType.Equals(shopItemType));

                if (allItems != null)
                {
                    var itemIndex = UnityEngine.Random.Range(0, allItems.Count);

                    // If the selected item is default
                    if (shopItemType == ShopItemType.Magnet)
                    {
                        var isItemDefault = false;
                        foreach (var itemBase in defaultMagnets)
                        {
                            // Default magnets are matched by asset name, not by item id.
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
        /// With no id, the item equipped in the slot is used; a given id reads that item instead.
        /// The getters below work the same way.
        /// </summary>
        public Material[] GetCurrentFridgeSkin(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? FridgeCurrentSkin : id;
            return GetItem(idMat).FridgeMat;
        }

        public Material[] GetCurrentBoxMaterials(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? BoxCurrentSkin : id;
            return GetItem(idMat).BoxMat;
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

        public Material GetCurrentSticker(string id = null)
        {
            var idMat = string.IsNullOrEmpty(id) ? StickerCurrentSkin : id;
            return GetItem(idMat).StickerMat;
        }

        public List<string> GetMangnets()
        {
            return CurrentMagnets.ids;
        }

        /// <summary>
        /// The items worn now: the fridge, box, basket and sticker skins and the magnets.
        /// </summary>
        public List<ShopItemDataSO> GetPlayerEquippedShopItems()
        {
            // The order is fridge, box, basket and sticker, then the magnets in slot order.
            var equippedItems = new List<ShopItemDataSO> { GetItem(fridgeCurrentSkin), GetItem(boxCurrrentSkin), GetItem(basketCurrentSkin), GetItem(stickerCurrentSkin) };
            equippedItems.AddRange(currentMagnets.ids.ConvertAll(GetItem));
            return equippedItems;
        }

        /// <summary>
        /// These serializable wrappers hold the lists kept in the saved fields.
        /// </summary>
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
