/*
 * Builds and tears down a level's baskets and boxes, and sets the play camera and queue start.
 * Spawn takes the level data and fills basketControllers in order: first the slot baskets, then,
 * for non-bonus levels, two row/column baskets, grocery resource baskets and possibly a rewarded
 * Viewer basket. After that it builds boxes, centres the camera and queue, and sends the load
 * events. SpawnBaskets, FindBasketObject, TryGetForcedBasket and RandomNonRewardedBasket share the
 * ids list and the InLevelIDs map to track identifiers taken in the level. OnEnable must run
 * before Spawn, since it creates the collections and registers the handlers through which
 * unloading, winning and chest-room closing arrive.
 */
using LanroTra.Baskets;
using LanroTra.Baskets.Animation;
using LanroTra.Baskets.Pool;
using LanroTra.Baskets.UIBasket;
using LanroTra.Fridge.Events;
using LanroTra.Level.Events;
using LanroTra.Systems;
using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Helpers.Extentions;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Levels.Managers;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Scores;
using LanroTra.UI.ChestRoom.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LeanPool = Lean.Pool.LeanPool;
using IEnumerator = System.Collections.IEnumerator;
using Random = UnityEngine.Random;

namespace LanroTra.Level
{
    /// <summary>
    /// Serializable wrapper holding one grid size vector.
    /// </summary>
    [Serializable]
    public struct ObjectGridData
    {
        public Vector3 GridSize;

        public ObjectGridData(Vector3 gridSize)
        {
            GridSize = gridSize;
        }
    }

    /// <summary>
    /// basketControllers and InLevelIDs are cleared at the start of each Spawn, and ids is cleared
    /// partway through SpawnBaskets.
    /// </summary>
    public class LevelManager : LevelDataSpawnController
    {
        /// <summary>
        /// OnEnable overwrites this with the scene's BasketManager, so the inspector value is not
        /// kept.
        /// </summary>
        [SerializeField] private BasketManager basketManager;
        /// <summary>
        /// OnEnable overwrites this with the main camera position, which SetToMiddle restores when
        /// no bonus level is active.
        /// </summary>
        [SerializeField] private Vector3 cameraPos;
        
        /// <summary>
        /// Templates for slot and forced baskets; each one is pre-cached in the pool on enable.
        /// </summary>
        [SerializeField] private ObjectDatas objectDatas;
        /// <summary>
        /// Templates for the row/column, resource and Viewer baskets that SpawnBaskets adds for
        /// non-bonus levels.
        /// </summary>
        [SerializeField] private ObjectDatas bonusObjectDatas;
        
        private GameObject levelPrefab;
        
        
        private List<GameObject> baseBoxGrids;
        private List<BasketController> basketControllers;
        /// <summary>
        /// Controllers for forced slots, kept apart from basketControllers. They are left out of
        /// the load events and destroyed on despawn.
        /// </summary>
        private List<BasketController> forcedBaskets;
        private List<BasketObject> basketObjects;
        private List<ObjectType> spawnedTypes;
        /// <summary>
        /// Holds the forced slot identifiers first and, after the clear in SpawnBaskets, the random
        /// keys of the extra baskets; TryGetForcedBasket and RandomNonRewardedBasket read it.
        /// </summary>
        private List<int> ids;

        /// <summary>
        /// Maps a forced slot to its forced identifier; FindBasketObject fills it and
        /// TryGetForcedBasket checks it first.
        /// </summary>
        private Dictionary<BasketData, int> InLevelIDs;

        /// <summary>
        /// Scratch field reused for each controller built in SpawnBaskets; after Spawn it holds the
        /// last one made.
        /// </summary>
        private BasketController basketController;
        private int loopCount;

        private LevelData currentLevelData;
        
        private LevelSystem _levelSystem;
        private GroceryShopSystem _groceryShopSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private ChestRoomSystem _chestRoomSystem;
        private UIBasketGridController _uIBasketGridController;
        
        /// <summary>
        /// Each system reference is fetched on first use and cached, and looked up again whenever
        /// the cached field tests false.
        /// </summary>
        private LevelSystem levelSystem => _levelSystem ? _levelSystem : _levelSystem = Gybe.GetSystem<LevelSystem>();
        private GroceryShopSystem groceryShopSystem => _groceryShopSystem ? _groceryShopSystem : _groceryShopSystem = Gybe.GetSystem<GroceryShopSystem>();
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ? _remoteConfigurationSystem : _remoteConfigurationSystem = Gybe.GetSystem<RemoteConfigurationSystem>();
        private ChestRoomSystem chestRoomSystem => _chestRoomSystem ? _chestRoomSystem : _chestRoomSystem = Gybe.GetSystem<ChestRoomSystem>();
        /// <summary>
        /// Found by scene search instead of the system registry, with the same caching.
        /// </summary>
        private UIBasketGridController uIBasketGridController => _uIBasketGridController ? _uIBasketGridController : _uIBasketGridController = FindObjectOfType<UIBasketGridController>();
        
        /// <summary>
        /// Not cached: the data system is fetched again on every read.
        /// </summary>
        private bool isUIBasketActive => Gybe.GetSystem<UIBasketGridDataSystem>().HasShown;
        
        private bool isBonusLevelActivr => levelSystem.BonusLevelActivated;

        /// <summary>
        /// Must run before Spawn: it pre-caches the pool templates, creates every list and map
        /// Spawn uses, and registers the handlers for unload, win and chest-room closing.
        /// </summary>
        private void OnEnable()
        {
            LeanPool.CreateCache<GameObject>(objectDatas.BasketObjects[0].VisualObj.gameObject);
            for (int i = 0; i < objectDatas.BasketObjects.Count; i++)
            {
                LeanPool.CreateCache<GameObject>(objectDatas.BasketObjects[i].VisualObj.gameObject);
            }
            for (int i = 0; i < bonusObjectDatas.BasketObjects.Count; i++)
            {
                LeanPool.CreateCache<GameObject>(bonusObjectDatas.BasketObjects[i].VisualObj.gameObject);
            }


            basketManager = FindObjectOfType<BasketManager>();
            // SetToMiddle moves the camera back to this position on each spawn unless a bonus
            // level is active.
            cameraPos = Camera.main.transform.position;

            basketControllers = new List<BasketController>();
            forcedBaskets = new List<BasketController>();
            spawnedTypes = new List<ObjectType>();
            ids = new List<int>();

            basketObjects = new List<BasketObject>();
            baseBoxGrids = new List<GameObject>();

            InLevelIDs = new Dictionary<BasketData, int>();
            
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            EventManager.RegisterHandler<ChestRoomClosedEvent>(OnChestRoomClosed);
            
        }

        /// <summary>
        /// Returns pooled clones to the pool and removes the handlers added in OnEnable.
        /// </summary>
        private void OnDisable()
        {
            LeanPool.DespawnAll();
            
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            EventManager.UnregisterHandler<ChestRoomClosedEvent>(OnChestRoomClosed);
        }

        /// <summary>
        /// Order matters: SetToMiddle reads currentLevelData and the finished basketControllers,
        /// and the key basket, UI strip and events all need the complete list.
        /// </summary>
        public override void Spawn(LevelData data)
        {
            
            // Clearing at spawn time empties the same list object that the previous
            // LevelLoadUIGridEvent carried.
            basketControllers.Clear();
            InLevelIDs.Clear();
            
            // Candidate objects for this level; SpawnBaskets draws random picks from them by size
            // and type.
            basketObjects = BasketObjectGenerator.GenerateObjects(data, bonusObjectDatas, objectDatas);
            currentLevelData = data;
            
            SpawnBaskets(data);

            // Bonus levels get no boxes; Desapwn mirrors this check using currentLevelData.
            if (!(data is BonusLevelData))
            {
                SpawnBoxes(data.BoxDatas);
            }
            
            SetToMiddle();

            // Bonus levels get no extra row/column baskets from SpawnBaskets, so only their slot
            // baskets decide between 0 and 1 here.
            ScoreSystem.Instance.Add(basketControllers.Any(item => item.GetBasketObject().BasketObjectType == EBasketObjectType.OneRowColumn) ? 0 : 1);

            // A key level hides a key in its first ingredient basket.
            if (chestRoomSystem.IsKeyActiveInLevel() && levelSystem.CurrentLevelNumber >= chestRoomSystem.LastKeyLevelIndex)
                basketControllers.Find(basket => basket.GetBasketObject().BasketObjectType == EBasketObjectType.Ingredient)?.SetKeyBasket(true);

            // The basket strip shows a tile for each basket, with its object and count.
            if (isUIBasketActive)
                uIBasketGridController.Initialize(basketControllers.Select(basket => new BasketData(null, basket.GetBasketObject(), Vector3Int.zero,
                    basket.BasketObjectData.InLevelCount, basket.isRewardedVideoBasket)).ToList(), InLevelIDs);
            
            // Both events carry basketControllers itself, so listeners see the extra and rewarded
            // baskets but not forcedBaskets.
            EventManager.Send(LevelLoadUIGridEvent.Create(basketControllers, levelSystem.CurrentLevelNumber));         
            EventManager.Send(BasketsReadyEvent.Create(basketControllers));
        }
        
        /// <summary>
        /// Called from OnLevelUnloaded; box grids are deactivated only for non-bonus levels,
        /// matching Spawn.
        /// </summary>
        public override void Desapwn()
        {

            DespawnBaskets();
            
            if (!(currentLevelData is BonusLevelData))
            {
                DepspawnBoxes();
            }
        }
  
        /// <summary>
        /// Grids are generated under this transform, and the first one is announced only when at
        /// least one exists.
        /// </summary>
        private void SpawnBoxes(List<BoxData> boxDatas)
        {
            baseBoxGrids = BoxGenerator.GenerateLevelBox(boxDatas, transform);
            if (baseBoxGrids.Count > 0)
                EventManager.Send(FirstBoxEvent.Create(baseBoxGrids[0]));
        }

        /// <summary>
        /// Only deactivates the grids; the next SpawnBoxes replaces the list.
        /// </summary>
        private void DepspawnBoxes()
        {
            baseBoxGrids.ForEach(item =>
            {
                item.SetActive(false);
            });
        }
        
        /// <summary>
        /// Builds one controller per non-forced slot. For non-bonus levels it then adds two
        /// row/column baskets, one resource basket per qualifying grocery type, and a rewarded
        /// Viewer basket that replaces an ingredient.
        /// </summary>
        private void SpawnBaskets(LevelData data)
        {
            // Only the first identifier with a positive forceCount counts: its name selects the
            // forced slots, and null means the level has none.
            string forceId = data.ForcedBasketIdentifiers.Find(id => id.forceCount > 0)
                ?.identifier.name;

            if (!string.IsNullOrEmpty(forceId))
            {
                // Each forced slot gets a pooled object of its forced type; FindBasketObject also
                // records the slot in ids and InLevelIDs.
                forcedBaskets = data.BasketObjects
                    .Where(basketData => basketData.IdentifierData.IdentifierData.IdentifierName == forceId)
                    .Select(basketData => FindBasketObject(data, basketData))
                    .Where(basketObject => basketObject != null)
                    .Select(basketObject => BasketController.Create(basketObject))
                    .ToList();
            }

            for (int i = 0; i < data.BasketObjects.Count; i++)
            {
                BasketData basketData = data.BasketObjects[i];

                // Forced slots are already built above, so this loop skips them.
                if (string.IsNullOrEmpty(forceId) || basketData.IdentifierData.IdentifierData.IdentifierName != forceId)
                {
                    // A candidate must fit inside the slot size on every axis, share its basket
                    // type, differ from its forced object type and have a different identifier.
                    BasketObject generatedBasketObject = TryGetForcedBasket(basketData, basketObjects, out BasketObject forcedObject) ? forcedObject :
                        basketObjects.Where(item => IsInSameSize(item, basketData.GridSize) && item.BasketObjectType == basketData.BasketObjectType && basketData.ForcedObjectType != item.ObjectType && basketData.IdentifierData.Identifier != item.Identifier).Select(item => item).ToList().RandomPick();

                    // Logs the slot's data when no candidate matched.
                    if (generatedBasketObject == null)
                        Debug.Log(basketData.ToString());

                    basketController = BasketController.Create(generatedBasketObject);
                    // The basket's object carries the identifier of its slot, by which the level
                    // names its rewarded basket.
                    if (generatedBasketObject != null)
                        basketController.GetBasketObject().Init(basketData.IdentifierData.Identifier);
                    basketController.BasketObjectData.InLevelCount = basketData.CorrespondingObjectLevelCount;

                    basketControllers.Add(basketController);
                }
            }
            
            // Clearing drops the forced identifiers added by FindBasketObject; from here on, ids
            // holds only the keys drawn below.
            ids.Clear();
            
            // key2 is redrawn until it differs from key1, so the two row/column baskets never
            // share a key.
            int key1 = RandomKeyGenerator();
            ids.Add(key1);
            
            int key2 = RandomKeyGenerator();
            while ((ids.Contains(key2)))
            {
                key2 = RandomKeyGenerator();
            }
            
            ids.Add(key2);

            if (!(data is BonusLevelData))
            {
                // The first OneRowColumn template that is not a Viewer gets key1 and a random
                // visual fitting 5 by 2 with GridSize.y as third bound; for example, a size of
                // (2,2,1) fits (5,2,4), while (3,3,1) fails because 3 > 2.
                basketController = BasketController.Create(bonusObjectDatas.BasketObjects.Find(item =>
                    item.BasketObjectType == EBasketObjectType.OneRowColumn && item.ObjectType != ObjectType.Viewer).Init(key1), basketObjects
                    .Where(item => IsInSameSize(item, new Vector3Int(5, 2, data.GridSize.y))).ToList().RandomPick());
                basketControllers.Add(basketController);
            
                // Same template, now with key2 and a visual fitting 2 by 5.
                basketController = BasketController.Create(bonusObjectDatas.BasketObjects.Find(item =>
                    item.BasketObjectType == EBasketObjectType.OneRowColumn && item.ObjectType != ObjectType.Viewer).Init(key2), basketObjects
                    .Where(item => IsInSameSize(item, new Vector3Int(2, 5, data.GridSize.y))).ToList().RandomPick());
                basketControllers.Add(basketController);
            
                // A basket of a bought grocery is added for each object type bought at least once.
                // These keys are not checked for duplicates, unlike key2.
                foreach (ObjectType resourcesType in Enum.GetValues(typeof(ObjectType)))
                {
                    int boughtCount = groceryShopSystem.GetResourceCount(resourcesType);
                    // A type qualifies only when its bought count reaches
                    // GetUpgradeRequiredCoin(): with a threshold of 10, a count of 9 skips the
                    // type and 10 adds a basket. None is always skipped.
                    if(resourcesType == ObjectType.None || boughtCount < groceryShopSystem.GetUpgradeRequiredCoin())
                        continue;
                
                    key1 = RandomKeyGenerator();
                    ids.Add(key1);
                    
                    // Uses the Resource template of that type, with a random visual that fits 2 by
                    // 2.
                    basketController = BasketController.Create(
                        bonusObjectDatas.BasketObjects.Find(item =>
                            item.BasketObjectType == EBasketObjectType.Resource && item.ObjectType == resourcesType).Init(key1),
                        basketObjects.Where(item => IsInSameSize(item, new Vector3Int(2, 2, data.GridSize.y))).ToList()
                            .RandomPick());
                    // It holds the pieces of that grocery bought.
                    basketController.BasketObjectData.InLevelCount = boughtCount;
                
                    basketControllers.Add(basketController);
                }

                // The rewarded basket replaces one ingredient basket, after it has swapped list
                // positions with another ingredient.
                if (IsRewardedBasketExist(data))
                {
                    // When no ingredient's identifier is in ids, nothing is replaced, and the
                    // visual is a random 2 by 2 ingredient object from basketObjects.
                    BasketController nonRewardedBasket = RandomNonRewardedBasket();
                    BasketObject nonRewardedBasketObject = nonRewardedBasket ? nonRewardedBasket.GetBasketObject() : basketObjects
                        .Where(item => IsInSameSize(item,new Vector3Int(2, 2, data.GridSize.y)) && item.BasketObjectType == EBasketObjectType.Ingredient).Select(item => item)
                        .ToList().RandomPick();
                    
                    key2 = RandomKeyGenerator();
                    while ((ids.Contains(key2)))
                    {
                        key2 = RandomKeyGenerator();
                    }

                    ids.Add(key2);
                    // Candidates are the other ingredient baskets, sorted by distance from the
                    // chosen visual and then passed to RandomPick.
                    BasketController viewerBasket = basketControllers.Where(item => item.GetBasketObject().BasketObjectType == EBasketObjectType.Ingredient && item != nonRewardedBasket).OrderBy(item => Vector3.Distance(nonRewardedBasketObject.transform.position, item.GetBasketObject().transform.position)).ToList()
                        .RandomPick();

                    // After this swap and the removal below, the picked ingredient sits at the
                    // removed basket's former index.
                    if (viewerBasket != null && nonRewardedBasket != null)
                    {
                        int index1 = basketControllers.IndexOf(viewerBasket);
                        int index2 = basketControllers.IndexOf(nonRewardedBasket);

                        Swap(basketControllers, index1, index2);
                    }
                    
                    if(nonRewardedBasket)
                        nonRewardedBasket.Destroy();
                    // Removing null removes nothing, so the fallback path leaves the list
                    // unchanged.
                    basketControllers.Remove(nonRewardedBasket);
                    
                    // The Viewer template gets the unique key2 and uses the replaced basket's
                    // visual, or the fallback pick.
                    basketController = BasketController.Create(bonusObjectDatas.BasketObjects.Find(item => item.BasketObjectType == EBasketObjectType.Viewer).Init(key2), nonRewardedBasketObject);
                    basketControllers.Add(basketController);
                    // The rewarded basket holds the level's rewarded pieces behind its ad.
                    basketController.SetRewarded(true);
                    basketController.SetCanWatch(true);
                    // Its count is the forceCount of the level's rewarded identifier.
                    basketController.BasketObjectData.InLevelCount = data.RewardedBasketIdentifier.forceCount;
                    // Sent only when a rewarded basket was added; this code never sends a false
                    // value.
                    EventManager.Send(IsRewardedBasketEvent.Create(true));
                }
            }
        }
        
        /// <summary>
        /// Clears queued movement animations first, then destroys the controllers, candidate
        /// objects, forced baskets and box grids.
        /// </summary>
        private void DespawnBaskets()
        {
            MovementAnimateSequence.Clear();
            basketControllers.ForEach(item => item.Destroy());
            basketObjects.ForEach(item => item.Destroy());
            forcedBaskets.ForEach(item => item.Destroy());
            baseBoxGrids.ForEach(item => item.Destroy());
        }

        /// <summary>
        /// Resets basket speed to 10 and, unless a bonus level is active, moves the camera home;
        /// then it chooses the queue start.
        /// </summary>
        private void SetToMiddle()
        {
            basketManager.speed = 10f;
            if(!isBonusLevelActivr) Camera.main.transform.position = cameraPos;

            // -1 means no middle slot was found; unless the bonus case applies, QueueIndex then
            // keeps its previous value.
            int middleKey = -1;

            // The first Level object in the scene supplies the middle key: the QueueKey of its
            // slot whose identifier equals middleIdentifier.
            if (!currentLevelData.middleIdentifier.IsEmpty())
            {
                if (FindObjectOfType<Systems.Levels.Level>())
                {
                    var data = FindObjectsOfType<Systems.Levels.Level>()[0].LevelData;
                    middleKey = data.BasketObjects
                        .Find(x => x.IdentifierData == currentLevelData.middleIdentifier).QueueKey;
                    // Size and speed change together only when the size differs, so a camera
                    // already at middleCameraSize keeps speed 10.
                    if (Camera.main.orthographicSize != data.middleCameraSize && !isBonusLevelActivr)
                    {
                        Camera.main.orthographicSize = data.middleCameraSize;
                        basketManager.speed = data.basketSpeed;
                    }
                }
            }

            // The bonus branch looks for a Viewer basket in basketControllers; a bonus level without
            // one takes the middle key.
            if(isBonusLevelActivr && basketControllers.Find(x => x.GetBasketObject().BasketObjectType == EBasketObjectType.Viewer)?.GetBasketObject().ObjectType == ObjectType.Box6)
                basketManager.QueueIndex = basketControllers.Find(x => x.GetBasketObject().BasketObjectType == EBasketObjectType.Viewer).GetBasketObject().Identifier;
            else if (middleKey != -1)
                basketManager.QueueIndex = middleKey;
        }
        
        /// <summary>
        /// Returns true when the slot is in InLevelIDs, or when it forces a type whose forced
        /// identifier is already in ids. The returned object is null if nothing in allObjects
        /// matches.
        /// </summary>
        private bool TryGetForcedBasket(BasketData basketData, List<BasketObject> allObjects, out BasketObject forcedObject)
        {
            if (InLevelIDs.TryGetValue(basketData, out int value))
            {
                forcedObject = allObjects.Find(x => x.Identifier == value);
                return true;
            }

            if (basketData.ForcedObjectType != ObjectType.None && ids.Contains(basketData.ForcedBasketIdentifier.identifier.identifier))
            {
                forcedObject = allObjects.Find(x => x.ObjectType == basketData.ForcedObjectType && x.Identifier == basketData.ForcedBasketIdentifier.identifier.identifier);
                return true;
            }

            forcedObject = default;
            return false;
        }
        
        /// <summary>
        /// Spawns a pooled copy of the first template of the forced type, refreshes it and
        /// initialises it from the slot, then records the identifier. Dictionary.Add throws if the
        /// same slot comes twice.
        /// </summary>
        private BasketObject FindBasketObject(LevelData data, BasketData basketData)
        {
            BasketObject obj = LeanPool.Spawn(objectDatas.BasketObjects.Find(x => x.ObjectType == basketData.ForcedObjectType));
            obj.Refresh();
            obj.Init(basketData);
            
            ids.Add(basketData.ForcedBasketIdentifier.identifier.identifier);
            InLevelIDs.Add(basketData, basketData.ForcedBasketIdentifier.identifier.identifier);
            return obj;
        }
        
        /// <summary>
        /// True when the object's size is at most the given size on each of the three axes.
        /// </summary>
        private bool IsInSameSize(BasketObject basketObject, Vector3Int size)
        {
            return (basketObject.GridData.GridSize.x <= size.x && basketObject.GridData.GridSize.y <= size.y &&
                    basketObject.GridData.GridSize.z <= size.z);
        }

        private void OnGameWon(GameWonEvent obj)
        {
            StartCoroutine(GameWonSquence());
        }

        /// <summary>
        /// The grid unload event is sent before Desapwn, and forcedBaskets is cleared only after
        /// DespawnBaskets destroyed them.
        /// </summary>
        private void OnLevelUnloaded(LevelUnloadedEvent obj)
        {
            // The baskets' grid goes with the level.
            EventManager.Send(LevelUnloadUIGridEvent.Create(levelSystem.CurrentLevelNumber));
            Desapwn();
            forcedBaskets.Clear();
        }

        /// <summary>
        /// Waits 1.75 seconds in total, then passes the won level's ID to the chest room check.
        /// </summary>
        private IEnumerator GameWonSquence()
        {
            yield return new WaitForSeconds(1f);

            yield return new WaitForSeconds(0.75f);
            
            chestRoomSystem.CheckIsCanAndProceedToChestRoom(currentLevelData.ID);
        }
        
        /// <summary>
        /// LevelWinEvent follows the chest room closing, not GameWonEvent directly.
        /// </summary>
        private void OnChestRoomClosed(ChestRoomClosedEvent obj)
        {
            EventManager.Send(LevelWinEvent.Create());
        }

        /// <summary>
        /// Swaps two entries in place by tuple assignment; both indices must be valid.
        /// </summary>
        public void Swap(List<BasketController> basketList, int indexA, int indexB)
        {
            (basketList[indexA], basketList[indexB]) = (basketList[indexB], basketList[indexA]);
        }

        /// <summary>
        /// Returns an integer from 1 to 665, since Random.Range excludes its integer maximum.
        /// </summary>
        private int RandomKeyGenerator()
        {
            return Random.Range(1, 666);
        }
        
        /// <summary>
        /// This is true only when a rewarded identifier is set (&gt; 0) and it matches the first
        /// ingredient basket of the level's baskets.
        /// </summary>
        private bool IsRewardedBasketExist(LevelData data) =>
            data.RewardedBasketIdentifier.identifier.identifier > 0 &&
            basketControllers.Find(x => x.GetBasketObject().BasketObjectType == EBasketObjectType.Ingredient).GetBasketObject().Identifier ==
            data.RewardedBasketIdentifier.identifier.identifier;

        /// <summary>
        /// This returns the level's first ingredient basket whose identifier is in ids, or null if
        /// none is.
        /// </summary>
        private BasketController RandomNonRewardedBasket() =>
            basketControllers.FindAll(x => x.GetBasketObject().BasketObjectType == EBasketObjectType.Ingredient)
                .Find(x => ids.Contains(x.GetBasketObject().Identifier));
    }
}
