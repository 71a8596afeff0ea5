using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Level;
using LanroTra.Shop.Events;
using LanroTra.Shop.Grocery;
using LanroTra.Shop.Images;
using LanroTra.Signal;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;
using LanroTra.Utilities.Extensions;
using UnityEngine;

namespace LanroTra.Systems
{
    /// <summary>
    /// Tracks each grocery item's shop status per level in the save system and rebuilds the set of
    /// shown items when a pool runs out.
    /// </summary>
    public class GroceryShopSystem : BaseSystem<GroceryShopSystem>
    {
        private LevelSystem levelSystem => GetCachedSystem(ref _levelSystem);
        private SaveSystem saveSystem => GetCachedSystem(ref _saveSystem);
        
        protected RemoteConfigurationSystem remoteConfigurationSystem => GetCachedSystem(ref _remoteConfigurationSystem);
        /// <summary>
        /// Status keys are built as prefix + item id + current level, so "Milk" on level 3 is
        /// stored under "GroceryShop_Milk3".
        /// </summary>
        private const string savePrefix = "GroceryShop_";
        [SerializeField]
        private ObjectDatas allObjects;
        
        private LevelSystem _levelSystem;
        private SaveSystem _saveSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;

        public GroceryItems GroceryItems => groceryItems;

        private GroceryItems groceryItems;
        
        public override void Initialize()
        {
            this.AddSignalListener<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
        }

        public override void DeInitialize()
        {
            this.RemoveSignalListener<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
        }

        private void OnGroceryShopItemBoughtEvent(GroceryShopItemBoughtEvent obj)
        {
        }

        public bool IsOfferAvailable()
        {
            // An offer exists only when an active grocery basket is Shown and also listed as
            // force-shown for the current level's stock id.
            var allShownListIDs = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Shown);

            var shownStocks = GetForceShownObjects().GetShownListByShopID(
                levelSystem.CurrentLevelData.groceryStockId);

            var basketObjects = GybePool.GetActiveObjects<BasketObject>();
            var rewardBasketObjects = basketObjects.Where(x =>
                    x.BasketType == BasketType.Grocery && shownStocks.Any(y => y == x.GetBasketName())
                                                       && allShownListIDs.Any(z => z == x.GetBasketName()))
                .ToList();
            
            return(rewardBasketObjects.Count > 0);
        }

        public BasketObject ForceGetRewardedItemByCurrentLevel()
        {
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.rewarded);
        }

        public BasketObject ForceGetExpensiveItemByCurrentLevel()
        {
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.expensive);
        }

        public BasketObject ForceGetCheapItemByCurrentLevel()
        {
            return GetItemByCurrentLevelFromGroceryIdList(groceryItems.cheap);
        }

        public void CheckAllItemsUnlocked()
        {
            // No Unlocked items left means every item is either Locked or Shown, so the expensive
            // and cheap pools are rebuilt.
            var productGroceryTypeDone = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Unlocked).Count == 0;
            if (productGroceryTypeDone)
            {
                ResetShownList(groceryItems.expensive);
                ResetShownList(groceryItems.cheap);
            }
        }

        public void CheckAllItemsOffered()
        {
            // Once no item is still Shown, the rewarded pool is rebuilt.
            var productGroceryTypeDone = GetListItemIDsByStatus(GetAllGroceryItems(), GroceryShopStatus.Shown).Count == 0;
            if (productGroceryTypeDone)
            {
                ResetShownList(groceryItems.rewarded);
            }
        }
        
        private BasketObject GetRewardedItemByCurrentLevel()
        {
            // The pick is taken before the reset, because the reset changes which items are Shown.
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.rewarded);
            ResetShownList(groceryItems.rewarded);
            return result;
        }

        private BasketObject GetExpensiveItemByCurrentLevel()
        {
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.expensive);
            ResetShownList(groceryItems.expensive);
            return result;
        }

        private BasketObject GetCheapItemByCurrentLevel()
        {
            var result = GetItemByCurrentLevelFromGroceryIdList(groceryItems.cheap);
            ResetShownList(groceryItems.cheap);
            return result;
        }

        /// <summary>
        /// Picks a random active grocery basket that is Shown, belongs to the given pool and
        /// matches a level object.
        /// </summary>
        private BasketObject GetItemByCurrentLevelFromGroceryIdList(List<string> groceryIdList)
        {
            var activeList = levelSystem.ActiveLevelObjectList;

            var shopStatusList = GetAllGroceryItems()
                .Where(x => GetShopStatus(x) == GroceryShopStatus.Locked)
                .ToList();
            
            // Level objects are named without the "Grocery" part, so "GroceryMilk" matches a level
            // object named "Milk".
            var grocceryIncludedActiveList = activeList.Where(acObj => shopStatusList.Any(mcbo => acObj.listName.Equals(mcbo.Replace("Grocery", string.Empty)))).ToList();

            // Level objects with no active grocery basket of the same name are dropped here rather
            // than left as nulls.
            var activeGrocceryBasketObjectList = grocceryIncludedActiveList.Select(objectData => GybePool.GetActiveObjects<BasketObject>()
                .FirstOrDefault(x => x.BasketType == BasketType.Grocery && x.GetBasketName().Equals(objectData.listName))).Where(mcBasketObject => mcBasketObject != null).ToList();

            var activeShownGrocceryBasketObjectList = GetListItemIDsByStatus(
                GetListItemIDsByStatus(GetAllGroceryItems(),
                    GroceryShopStatus.Shown), GroceryShopStatus.Shown);
            
            var rewardBasketObjects = activeGrocceryBasketObjectList.Where(x => activeShownGrocceryBasketObjectList.Any(y => y == x.GetBasketName()) && groceryIdList.Any(z => z == x.GetBasketName())).ToList();
            
            var result = rewardBasketObjects.PickRandom();

            return result;
        }

        private void ResetShownList(List<string> list)
        {
            // An empty pool returns early, so no statuses change and nothing is saved.
            if (list.Count == 0)
            {
                return;
            }
            
            var forceShownObjects = GetForceShownObjects();
            var forceShownGrocceryObjects = forceShownObjects.activeForceShownObjects.Where(x => x.type == PlaceObjectType.MCGrocery).ToList();
            
            var items = GetAllGroceryItems();
            // Sorting gives both passes the same fixed, descending order of ids.
            var itemsByDescending = items.OrderByDescending(item => item).ToList();

            var activeObjectCounter = 0;
            var unlockedControlCounter = 0;
            // First pass: every Shown item drops back to Unlocked. For each non-Locked item that
            // is also force-shown, the first active basket in the pool becomes Shown, up to 5 in
            // total.
            foreach (var shownObjectID in itemsByDescending)
            {
                var groceryShopStatus = GetShopStatus(shownObjectID);

                if (groceryShopStatus == GroceryShopStatus.Shown)
                {
                    groceryShopStatus = GroceryShopStatus.Unlocked;
                    SetShopStatus(shownObjectID, groceryShopStatus);
                }
                
                if (groceryShopStatus != GroceryShopStatus.Locked)
                {
                    unlockedControlCounter++;
                    var activeHappyMarketForceShownObject = forceShownGrocceryObjects.FirstOrDefault(x => x.objectId.Equals(shownObjectID));
                    
                    if (activeHappyMarketForceShownObject != null && activeObjectCounter < 5)
                    {
                        foreach (var data in list)
                        {
                            if (IsActiveBasketObject(data))
                            {
                                SetShopStatus(data, GroceryShopStatus.Shown);       
                                // Each force-shown entry is used only once; entries left in the
                                // list are written back at the end.
                                forceShownGrocceryObjects.Remove(activeHappyMarketForceShownObject);
                                activeObjectCounter++;
                                break;
                            }
                        }
                    }
                }
            }


            // Second pass: Unlocked items with an active basket are turned Shown until 5 items are
            // Shown.
            if (activeObjectCounter < 5)
            {
                foreach (var shownObjectID in itemsByDescending)
                {
                    if (activeObjectCounter == 5)
                    {
                        return;
                    }
                    
                    var groceryShopStatus = GetShopStatus(shownObjectID);
                    
                    if (groceryShopStatus == GroceryShopStatus.Unlocked)
                    {
                        if (IsActiveBasketObject(shownObjectID))
                        {
                            SetShopStatus(shownObjectID, GroceryShopStatus.Shown);
                            activeObjectCounter++;
                        }
                    }
                }
            }


            // With fewer than 5 items that are not Locked, the remaining force-shown ids join the
            // pool and are shown directly.
            if (unlockedControlCounter < 5)
            {
                // The counter starts at the item count + 1. With 10 items it starts at 11, so the
                // loop stops after one addition.
                var shownItemOrder = itemsByDescending.Count + 1;
                foreach (var forceShownObject in forceShownGrocceryObjects)
                {
                    list.Add(forceShownObject.objectId);
                    SetShopStatus(forceShownObject.objectId, GroceryShopStatus.Shown);
                    shownItemOrder++;
                    
                    if (shownItemOrder > 5)
                    {
                        break;
                    }
                }
            }
            
            // Only grocery entries are replaced; force-shown entries of other types are kept as
            // they are.
            forceShownObjects.activeForceShownObjects.RemoveAll(x => x.type == PlaceObjectType.MCGrocery);
            forceShownObjects.activeForceShownObjects.AddRange(forceShownGrocceryObjects);
            GetAndSetSave(forceShownObjects);
        }

        public GroceryShopStatus GetShopStatus(string grocceryStoreID)
        {
            var currentLevel = levelSystem.CurrentLevel;

            var activeObjectID = $"{savePrefix}{grocceryStoreID}{currentLevel}";

            var result = saveSystem.GetInt(activeObjectID, -1);
            // A missing key reads as -1 and means Locked, so items never saved start out Locked.
            return result == -1 ? GroceryShopStatus.Locked : (GroceryShopStatus) result;
        }
        
        public void SetShopStatus(string grocceryStoreID, GroceryShopStatus groceryShopStatus)
        {
            var currentLevel = levelSystem.CurrentLevel;
            
            var activeObjectID = $"{savePrefix}{grocceryStoreID}{currentLevel}";
            // The status is saved only for the current level; other levels keep their own values.
            saveSystem.SetInt(activeObjectID, (int) groceryShopStatus);
        }

        private List<string> GetListItemIDsByStatus(List<string> list, GroceryShopStatus groceryShopStatus)
        {
            return list.Where(listData => GetShopStatus(listData).Equals(groceryShopStatus)).ToList();
        }
        
        public ForceShownObjects GetForceShownObjects()
        {
            // When nothing is saved yet, a new empty ForceShownObjects is returned.
            var result = saveSystem.GetJsonValue(ForceShownObjects.saveName, new ForceShownObjects());
            return result;
        }

        public void AddForceShownObject(string grocceryStoreID)
        {
            var result = saveSystem.GetJsonValue(ForceShownObjects.saveName, new ForceShownObjects());

            result.activeForceShownObjects.Add(new ActiveForceShownObject
            {
                objectId = grocceryStoreID,
                type = PlaceObjectType.MCGrocery
            });
            
            saveSystem.SetJsonValue(ForceShownObjects.saveName, result);
        }
        
        public void RemoveForceShownObject(string grocceryStoreID)
        {
            var result = saveSystem.GetJsonValue(ForceShownObjects.saveName, new ForceShownObjects());

            // Only the first entry with a matching id is removed; duplicates stay.
            for (var i = 0; i < result.activeForceShownObjects.Count; i++)
            {
                var forceShownObject = result.activeForceShownObjects[i];
                if (grocceryStoreID == forceShownObject.objectId)
                {
                    result.activeForceShownObjects.Remove(forceShownObject);
                    break;
                }
            }

            saveSystem.SetJsonValue(ForceShownObjects.saveName, result);
        }

        /// <summary>
        /// Categories are concatenated in a fixed order. An id listed in more than one category
        /// appears more than once.
        /// </summary>
        public List<string> GetAllGroceryItems()
        {
            var result = new List<string>();

            var techCategory = groceryItems.tech1;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.tech2;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.tech3;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.tech4;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.social1;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.social2;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.social3;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.creative1;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.creative2;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.creative3;
            result.AddRange(techCategory);
            
            techCategory = groceryItems.creative4;
            result.AddRange(techCategory);

            return result;
        }
    }
}
