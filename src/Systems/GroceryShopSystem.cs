/*
 * Tracks, per level, which grocery ids of three JSON-defined pools (cheap, expensive, rewarded)
 * are Locked, Unlocked, Shown or Bought, and picks the basket objects the shop offers. Each status
 * lives in the save system under a key built from the prefix, the grocery id and the current level
 * number, so every level keeps its own statuses. An offer is drawn from a pool's Shown ids. When
 * none remain, ResetShownList demotes Shown ids to Unlocked and promotes others to Shown, drawing
 * first on the saved force-shown list that BuyItem fills. Affordability and spending go through
 * currency events, and Initialize must run before any pool is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Level;
using LanroTra.PublisherEvents;
using LanroTra.Shop.Events;
using LanroTra.Shop.Grocery;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Helpers.Extentions;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;
using LanroTra.Utilities.Extensions;
using UnityEngine;

namespace LanroTra.Systems
{
    public class GroceryShopSystem : BaseSystem<GroceryShopSystem>
    {
        private LevelSystem levelSystem => LevelSystem.Instance;
        private SaveSystem saveSystem => SaveSystem.Instance;
        
        protected RemoteConfigurationSystem remoteConfigurationSystem => RemoteConfigurationSystem.Instance;
        /// <summary>
        /// Status keys are this prefix, then the grocery id, then the level number, e.g. id "apple"
        /// on level 3 gives "GroceryShop_apple3".
        /// </summary>
        private const string savePrefix = "GroceryShop_";
        [SerializeField]
        private ObjectDatas allObjects;
        /// <summary>
        /// The cheap, expensive and rewarded pools: lists of the grocery ids of allObjects.
        /// </summary>
        [SerializeField]
        private TextAsset groceryItemsData;
        
        private LevelSystem _levelSystem;
        private SaveSystem _saveSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;

        public GroceryItems GroceryItems => groceryItems;

        private GroceryItems groceryItems;
        
        public override void Initialize()
        {
            // Every pool method dereferences groceryItems, so this parse must happen before any of
            // them is called.
            groceryItems = JsonUtility.FromJson<GroceryItems>(groceryItemsData.text);
            EventManager.RegisterHandler<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
            // Unregistering with the same method group matches the handler added in Initialize.
            EventManager.UnregisterHandler<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
        }

        private void OnGroceryShopItemBoughtEvent(GroceryShopItemBoughtEvent obj)
        {
        }

        public bool IsOfferAvailable()
        {
            // An id listed in several pools appears here several times, which does not change the
            // Any checks below.
            var allShownListIDs = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Shown);

            var shownStocks = GetForceShownObjects().ids;

            var basketObjects = allObjects.BasketObjects;
            // There is an offer only when some grocery basket's id is both in the saved
            // force-shown list and Shown on the current level, so an empty force-shown list gives
            // false.
            var rewardBasketObjects = basketObjects.Where(x =>
                    IsGrocery(x) && shownStocks.Any(y => y == x.GroceryShopID)
                                                       && allShownListIDs.Any(z => z == x.GroceryShopID))
                .ToList();
            
            return(rewardBasketObjects.Count > 0);
        }

        public BasketObject ForceGetRewardedItemByCurrentLevel()
        {
            // Unlike the private variants, nothing is reset after the pick, so the pool's Shown
            // statuses stay as they are unless the pool had none Shown.
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.RewardedItems);
        }

        public BasketObject ForceGetExpensiveItemByCurrentLevel()
        {
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.ExpensiveItems);
        }

        public BasketObject ForceGetCheapItemByCurrentLevel()
        {
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.CheapItems);
        }

        public void CheckAllItemsUnlocked()
        {
            // Zero Unlocked ids across all pools, including the case where every id is Locked,
            // Shown or Bought, counts as done.
            var productGroceryTypeDone = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Unlocked).Count == 0;
            if (productGroceryTypeDone)
            {
                EventManager.Send(GroceryShopAllUnlockedEvent.Create());
                // Only the expensive and cheap pools are refilled here; the rewarded pool is
                // refilled by CheckAllItemsOffered.
                ResetShownList(groceryItems.ExpensiveItems);
                ResetShownList(groceryItems.CheapItems);
            }
        }

        public void CheckAllItemsOffered()
        {
            // Done when no id of any pool is Shown on the current level.
            var productGroceryTypeDone = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Shown).Count == 0;
            if (productGroceryTypeDone)
            {
                EventManager.Send(GroceryShopAllOfferedEvent.Create());
                ResetShownList(groceryItems.RewardedItems);
            }
        }
        
        private BasketObject GetRewardedItemByCurrentLevel()
        {
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.RewardedItems);
            // The reset demotes every Shown id to Unlocked, the picked one included, and sets a
            // fresh Shown set for the next call.
            ResetShownList(groceryItems.RewardedItems);
            return result;
        }

        private BasketObject GetExpensiveItemByCurrentLevel()
        {
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.ExpensiveItems);
            ResetShownList(groceryItems.ExpensiveItems);
            return result;
        }

        private BasketObject GetCheapItemByCurrentLevel()
        {
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.CheapItems);
            ResetShownList(groceryItems.CheapItems);
            return result;
        }

        /// <summary>
        /// Picks a random grocery of the given pool that is Shown on the current level; when none is,
        /// the pool's shown items are chosen first. Null when the pool has nothing to offer.
        /// </summary>
        private BasketObject GetItemByCurrentLevelFromGroceryIdList(List<string> groceryIdList)
        {
            // Only ids of this pool are considered; if they are still none after one reset, the
            // filter below gets an empty list.
            var activeShownGrocceryBasketObjectList = GetListItemIDsByStatus(groceryIdList, GroceryShopStatus.Shown);
            if (activeShownGrocceryBasketObjectList.Count == 0)
            {
                ResetShownList(groceryIdList);
                activeShownGrocceryBasketObjectList = GetListItemIDsByStatus(groceryIdList, GroceryShopStatus.Shown);
            }

            // Shown ids that no basket object carries are dropped, and an id carried by several
            // basket objects gives several candidates for the random pick.
            var rewardBasketObjects = allObjects.BasketObjects.Where(x => IsGrocery(x) && activeShownGrocceryBasketObjectList.Any(y => y == x.GroceryShopID)).ToList();

            var result = rewardBasketObjects.RandomPick();

            if (result != null)
                EventManager.Send(GroceryShopOfferedEvent.Create(result.GroceryShopID, GetPriceType(result.GroceryShopID).ToString()));

            return result;
        }

        private void ResetShownList(List<string> list)
        {
            // An empty pool leaves every status and the force-shown list untouched.
            if (list.Count == 0)
            {
                return;
            }
            
            var forceShownObjects = GetForceShownObjects();
            // Working copy: entries consumed below are removed from it, and it replaces the saved
            // list at the end.
            var forceShownGrocceryObjects = forceShownObjects.ids.ToList();
            
            var items = GetAllGroceryItems();
            // Ids are visited in descending string order, so that order decides which ones reach
            // the cap of 5; an id in several pools is visited once per occurrence.
            var itemsByDescending = items.OrderByDescending(item => item).ToList();

            var activeObjectCounter = 0;
            // Counts visits to ids that are Unlocked or Bought after demotion, repeats included.
            var unlockedControlCounter = 0;
            foreach (var shownObjectID in itemsByDescending)
            {
                var groceryShopStatus = GetShopStatus(shownObjectID);

                // Every Shown id of all pools is demoted, not only this pool's, so a reset clears
                // the current level's offers everywhere.
                if (groceryShopStatus == GroceryShopStatus.Shown)
                {
                    groceryShopStatus = GroceryShopStatus.Unlocked;
                    SetShopStatus(shownObjectID, groceryShopStatus);
                }
                
                if (groceryShopStatus != GroceryShopStatus.Locked)
                {
                    unlockedControlCounter++;
                    // A non-locked id that is still in the force-shown list lets one entry of this
                    // pool become Shown.
                    var activeHappyMarketForceShownObject = forceShownGrocceryObjects.FirstOrDefault(x => x.Equals(shownObjectID));
                    
                    if (activeHappyMarketForceShownObject != null && activeObjectCounter < 5)
                    {
                        // The first id of this pool with a basket is set Shown and the matching
                        // force-shown entry is consumed, then the outer loop moves on.
                        foreach (var data in list)
                        {
                            if (IsActiveBasketObject(data))
                            {
                                SetShopStatus(data, GroceryShopStatus.Shown);       
                                forceShownGrocceryObjects.Remove(activeHappyMarketForceShownObject);
                                activeObjectCounter++;
                                break;
                            }
                        }
                    }
                }
            }


            // Second pass: items not offered on this level yet (Unlocked, or Locked as every item
            // starts) with an active basket are turned Shown until 5 items are Shown.
            if (activeObjectCounter < 5)
            {
                foreach (var shownObjectID in itemsByDescending)
                {
                    if (activeObjectCounter == 5)
                    {
                        break;
                    }
                    
                    var groceryShopStatus = GetShopStatus(shownObjectID);
                    
                    if (groceryShopStatus == GroceryShopStatus.Unlocked || groceryShopStatus == GroceryShopStatus.Locked)
                    {
                        if (IsActiveBasketObject(shownObjectID))
                        {
                            SetShopStatus(shownObjectID, GroceryShopStatus.Shown);
                            activeObjectCounter++;
                        }
                    }
                }
            }


            // With fewer than 5 unlocked or bought visits, the leftover force-shown ids are
            // appended to this pool in memory and set Shown; the appended ids last only until the
            // pools are parsed again.
            if (unlockedControlCounter < 5)
            {
                // The counter starts at the number already shown, so at most 5 are shown in all.
                var shownItemOrder = activeObjectCounter;
                foreach (var forceShownObject in forceShownGrocceryObjects)
                {
                    list.Add(forceShownObject);
                    SetShopStatus(forceShownObject, GroceryShopStatus.Shown);
                    shownItemOrder++;
                    
                    if (shownItemOrder > 5)
                    {
                        break;
                    }
                }
            }
            
            // The force-shown entries not used here are kept for the next time.
            forceShownObjects.ids = forceShownGrocceryObjects;
            // The saved force-shown list is replaced by the working copy, so consumed entries stay
            // removed.
            saveSystem.Set(ForceShownObjects.saveName, forceShownObjects);
        }

        public GroceryShopStatus GetShopStatus(string grocceryStoreID)
        {
            // The status depends on the current level, so the same id can be Bought on one level
            // and Locked on the next.
            var currentLevel = levelSystem.CurrentLevelNumber;

            var activeObjectID = $"{savePrefix}{grocceryStoreID}{currentLevel}";

            var result = saveSystem.Get(activeObjectID, -1);
            // A missing key yields -1 and reads as Locked; any other stored int is cast to the
            // enum as is.
            return result == -1 ? GroceryShopStatus.Locked : (GroceryShopStatus) result;
        }
        
        public void SetShopStatus(string grocceryStoreID, GroceryShopStatus groceryShopStatus)
        {
            var currentLevel = levelSystem.CurrentLevelNumber;
            
            var activeObjectID = $"{savePrefix}{grocceryStoreID}{currentLevel}";
            saveSystem.Set(activeObjectID, (int) groceryShopStatus);
        }

        private List<string> GetListItemIDsByStatus(List<string> list, GroceryShopStatus groceryShopStatus)
        {
            return list.Where(listData => GetShopStatus(listData).Equals(groceryShopStatus)).ToList();
        }
        
        public ForceShownObjects GetForceShownObjects()
        {
            // When nothing is saved, a new empty object comes back; changes to it must be saved
            // with Set, as the methods below do.
            var result = saveSystem.Get(ForceShownObjects.saveName, new ForceShownObjects());
            return result;
        }

        public void AddForceShownObject(string grocceryStoreID)
        {
            var result = saveSystem.Get(ForceShownObjects.saveName, new ForceShownObjects());

            // Duplicates are not checked, so buying the same id twice adds two entries.
            result.ids.Add(grocceryStoreID);
            
            saveSystem.Set(ForceShownObjects.saveName, result);
        }
        
        public void RemoveForceShownObject(string grocceryStoreID)
        {
            var result = saveSystem.Get(ForceShownObjects.saveName, new ForceShownObjects());

            // Only the first matching entry is removed; an absent id leaves the list as it is, and
            // the list is still saved.
            for (var i = 0; i < result.ids.Count; i++)
            {
                var forceShownObject = result.ids[i];
                if (grocceryStoreID == forceShownObject)
                {
                    result.ids.Remove(forceShownObject);
                    break;
                }
            }

            saveSystem.Set(ForceShownObjects.saveName, result);
        }

        /// <summary>
        /// Pools are concatenated in a fixed order. An id listed in more than one pool appears more
        /// than once.
        /// </summary>
        public List<string> GetAllGroceryItems()
        {
            var result = new List<string>();

            result.AddRange(groceryItems.CheapItems);
            result.AddRange(groceryItems.ExpensiveItems);
            result.AddRange(groceryItems.RewardedItems);

            return result;
        }

        /// <summary>
        /// Basket objects with a null or empty GroceryShopID are not groceries and are never
        /// offered.
        /// </summary>
        private static bool IsGrocery(BasketObject basketObject) => !string.IsNullOrEmpty(basketObject.GroceryShopID);

        /// <summary>
        /// A grocery has a basket when one of allObjects carries its id.
        /// </summary>
        private bool IsActiveBasketObject(string grocceryStoreID) => allObjects.BasketObjects.Any(x => x.GroceryShopID == grocceryStoreID);

        /// <summary>
        /// Cheap wins for an id listed in both cheap and expensive, and an id in neither counts as
        /// Rewarded.
        /// </summary>
        private GroceryShopItemPriceType GetPriceType(string grocceryStoreID) =>
            groceryItems.CheapItems.Contains(grocceryStoreID) ? GroceryShopItemPriceType.Cheap
            : groceryItems.ExpensiveItems.Contains(grocceryStoreID) ? GroceryShopItemPriceType.Expensive : GroceryShopItemPriceType.Rewarded;

        /// <summary>
        /// Reads the current level's status, so a purchase made on an earlier level is not reported
        /// here.
        /// </summary>
        public bool CheckIfBought(BasketObject basketObject) => GetShopStatus(basketObject.GroceryShopID) == GroceryShopStatus.Bought;

        /// <summary>
        /// Asks the currency's balance whether it covers the price.
        /// </summary>
        public bool CanAffordItem(string currencyKey, int price)
        {
            var isEnough = false;
            // isEnough stays false unless a handler answers through the callback before Send
            // returns.
            EventManager.Send(IsCurrencyEnoughEvent.Create(CurrencySystem.Instance.GetCurrency(currencyKey), price, result => isEnough = result));
            return isEnough;
        }

        public void ConsumeResource(string currencyKey, int price)
        {
            // No balance check happens here; CanAffordItem is the separate query.
            EventManager.Send(CurrencySpentEvent.Create(CurrencySystem.Instance.GetCurrency(currencyKey), price));
        }

        /// <summary>
        /// The grocery is Bought on this level and goes into the next levels' baskets.
        /// </summary>
        public void BuyItem(BasketObject basketObject)
        {
            // The status is saved and the force-shown entry added before the event is sent, so
            // anything reacting to the event already sees the item Bought and listed.
            SetShopStatus(basketObject.GroceryShopID, GroceryShopStatus.Bought);
            AddForceShownObject(basketObject.GroceryShopID);
            EventManager.Send(GroceryShopItemBoughtEvent.Create(basketObject.GroceryShopID, GetPriceType(basketObject.GroceryShopID)));
        }

        /// <summary>
        /// How many bought groceries of the object type the next levels' baskets hold.
        /// </summary>
        public int GetResourceCount(ObjectType objectType) =>
            GetForceShownObjects().ids.Count(id => allObjects.BasketObjects.Any(x => x.GroceryShopID == id && x.ObjectType == objectType));

        /// <summary>
        /// One bought grocery of a type brings its basket.
        /// </summary>
        public int GetUpgradeRequiredCoin() => 1;
    }
}
