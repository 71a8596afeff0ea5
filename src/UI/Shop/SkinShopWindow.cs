/*
 * Runs the skin shop window, which covers menus grouped by category and tab, item selection and
 * random unlocks. Start binds the category and tab buttons, selects the first category-tab pair
 * and builds each menu's items. After that, ChangeCategory and ChangeShopTab show the SkinShopMenu
 * that matches CurrentCategory and CurrentShopTab, hide the others, and set currentSkinShopMenu
 * and currentItemContainer, which later steps read. Selection events are handled only between
 * OnEnable and OnDisable; they equip, switch or buy the item through its container and log
 * analytics events. The random-unlock buttons charge coins or wait for a rewarded video, and then
 * a coroutine cycles through candidates in one container of the current menu before marking one as
 * spent and saving the inventory.
 */
using LanroTra.PublisherEvents;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Save;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.UI.Events;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.General;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using Lean.Pool;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using LanroTra.Systems.GameStates;
using GameAnalyticsSDK;
using LanroTra.Systems;
using LanroTra.Systems.Windows;

namespace LanroTra.UI.Shop
{
    /// <summary>
    /// Extends BaseWindow and overrides its Start and its appearing and disappearing completion
    /// hooks.
    /// </summary>
    public class SkinShopWindow : BaseWindow
    {
        #region Serializable Variables
        /// <summary>
        /// Supplies all item data, the coin price of a random unlock outside the Color category
        /// (SkinPriceWithGem), and the particle prefab spawned on an unlock.
        /// </summary>
        [SerializeField] private SkinShopDataContainerSO skinShopData;
        [SerializeField] private ShopCategoryButton[] shopCategoryButtons;
        [SerializeField] private ShopTabButton[] shopTabButtons;
        /// <summary>
        /// Maps each category to its tabs and to an optional parent of its tab buttons. Entry 0 and
        /// its first tab are the starting selection, and ChangeCategory needs an entry for any
        /// category passed to it, because First throws when none matches.
        /// </summary>
        [SerializeField] private CategoryTabPair[] categoryTabPair;

        [SerializeField] private SkinShopMenu[] skinShopMenus;
        

        [SerializeField] private TextMeshProUGUI gemPriceText;
        [SerializeField] private TextMeshProUGUI rewardedText;
        
        
        /// <summary>
        /// Set in the inspector but reassigned by UpdateShopMenus to the shown menu. UpdateAllShop,
        /// both unlock buttons and the unlock coroutine all act on this menu.
        /// </summary>
        [SerializeField] private SkinShopMenu currentSkinShopMenu;

        [SerializeField] private GameObject openRandomWithGemButton;
        [SerializeField] private GameObject openRandomWithRewardedVideo;
        
        /// <summary>
        /// The total time a random pick takes to cycle through candidates. It is split evenly
        /// across randomSelectionStepCount steps.
        /// </summary>
        [SerializeField] private float randomSelectionTime;
        [SerializeField] private int randomSelectionStepCount;
        #endregion

        #region Private Variables
        /// <summary>
        /// The selection that every menu and container lookup compares against. Both the menus and
        /// the containers carry their own category and tab.
        /// </summary>
        private ShopCategory CurrentCategory;
        private ShopTabs CurrentShopTab;

        private InventorySystem _inventorySystem;
        /// <summary>
        /// Fetches the singleton on first use and reuses it after that; the currency and game-state
        /// accessors below work the same way.
        /// </summary>
        private InventorySystem inventorySystem => _inventorySystem ??= InventorySystem.Instance;

        private GameStateSystem _gameStateSystem;
        private GameStateSystem gameStateSystem => _gameStateSystem ??= GameStateSystem.Instance;

        private CurrencySystem _currencySystem;
        private CurrencySystem currencySystem => _currencySystem ??= CurrencySystem.Instance;

        /// <summary>
        /// The unlock particle appears at this container's position. UpdateCurrentContainer and
        /// UpdateItemContainer reassign it whenever the shown menu changes.
        /// </summary>
        private ShopItemContainer currentItemContainer;

        /// <summary>
        /// Only the most recent callback is kept, and it runs each time the window finishes
        /// disappearing.
        /// </summary>
        private Action closeCallback;

        /// <summary>
        /// Stays null until InitializeMagnets fills it with the distinct magnet names of all Skins
        /// items.
        /// </summary>
        private List<string> magnetList;

        /// <summary>
        /// Looks up the "coin" currency from the currency system on every access; both
        /// random-unlock prices are charged to it.
        /// </summary>
        private CurrencyData coin => currencySystem.GetCurrency("coin");
        #endregion

        #region Unity Callbacks
        protected override void Start()
        {
            base.Start();
            // Item building comes after category setup, so the first menu and container are chosen
            // before the menus are populated.
            InitiliazeShopItems();
        }

        private void OnEnable()
        {
            // The handlers are registered only while the window is enabled, and OnDisable removes
            // the same pair, so a disabled window ignores selection events.
            EventManager.RegisterHandler<ShopItemSelectedEvent>(OnShopItemSelected);
            EventManager.RegisterHandler<ShopItemContainerChangedEvent>(OnAfterShopItemContainerChanged);
            
        }

        /// <summary>
        /// Shows the shop, on the menu chosen last, and tells the game it opened.
        /// </summary>
        public void OpenWindow()
        {
            Appear();
            // The open point is always reported as MainMenu, whoever calls this.
            EventManager.Send(ShopWindowOpenedEvent.Create(ShopOpenPoint.MainMenu));
        }

        public void CloseWindow()
        {
            // The closed event goes out immediately, while closeCallback waits for
            // OnDisappearingComplete.
            Disappear();
            EventManager.Send(ShopWindowClosedEvent.Create());
        }

        public void SetCloseCallback(Action closeCallback)
        {
            this.closeCallback = closeCallback;
        }

        protected override void OnAppearingComplete()
        {
            // Saves the inventory once the window has finished appearing.
            SaveSystem.Instance.Save(inventorySystem);
            
        }

        protected override void OnDisappearingComplete()
        {
            closeCallback?.Invoke();
        }

        private void SendOpenEvent()
        {
            GA_Design.NewEvent("IN_PROGRESS_SHOP_OPEN");
        }

        void OnDisable()
        {
            EventManager.UnregisterHandler<ShopItemSelectedEvent>(OnShopItemSelected);
            EventManager.UnregisterHandler<ShopItemContainerChangedEvent>(OnAfterShopItemContainerChanged);
        }

        /// <summary>
        /// Tests the branches in order and runs only the first one that matches. An owned item that
        /// the container can set goes into the inventory. An owned item whose container can drop
        /// its previous item becomes the container's item. An item the player cannot afford shows a
        /// warning. Otherwise the item is bought with the owned currency, with a second attempt
        /// through the other currency type.
        /// </summary>
        private void OnShopItemSelected(ShopItemSelectedEvent obj)
        {
            var shopItem = obj.ShopItem;

            Debug.LogError(123321 + " " + shopItem.Price);
            
            // The first two branches make the same inventory call and differ only in the analytics
            // event: equipped items log IN_PRO_EQ_SKIN and the rest log IN_PRO_SK.
            if (inventorySystem.GetPlayerEquippedShopItems().Contains(shopItem.ShopItemData) &&
                shopItem.IsOwned && shopItem.CurrentItemContainer.CanSetNextShopItem(shopItem))
            {
                inventorySystem.SetItemToInventory(shopItem.ShopItemData.ItemID);
                GA_Design.NewEvent("IN_PRO_EQ_SKIN+" + shopItem.ShopItemData.ItemType.ToString() + ":" +
                                   shopItem.ShopItemData.ItemID);
            }
            else if (shopItem.IsOwned && shopItem.CurrentItemContainer.CanSetNextShopItem(shopItem))
            {
                inventorySystem.SetItemToInventory(shopItem.ShopItemData.ItemID);
                GA_Design.NewEvent("IN_PRO_SK+" + shopItem.ShopItemData.ItemType.ToString() + ":" +
                                   shopItem.ShopItemData.ItemID);
            }
            else if (shopItem.IsOwned && shopItem.CurrentItemContainer.CanRemovePreviousShopItem(shopItem))
            {
                // The container switches to this item and broadcasts the change. This window also
                // receives the broadcast through OnAfterShopItemContainerChanged and rebinds its
                // tab buttons.
                shopItem.CurrentItemContainer.SetNextShopItem(shopItem);
                EventManager.Send(new ShopItemContainerChangedEvent(shopItem.CurrentItemContainer, shopItem.ShopItemData));
            }
            else if (!shopItem.CurrentItemContainer.CanBuyShopItem(shopItem))
            {
                // An item the player cannot afford records a low-resource event and shows the
                // toast; nothing is bought.
                GA_Design.NewEvent("RESOURCE_LOW+coin");
                NotEnoghGameWarning();
            }
            else if (shopItem.CurrentItemContainer.BuyShopItemWithOwnedCurrencyType(shopItem))
            {
                // Only a purchase call that returns true reaches this line. For example, a Skins
                // item with ID a1 and price 50 logs BUY_SKIN_Skins+a1:50 and
                // RESOURCE_SINK+coin+Skins:a1:50.
                inventorySystem.SetItemToInventory(shopItem.ShopItemData.ItemID);
                GA_Design.NewEvent("BUY_SKIN_" + shopItem.ShopItemData.ItemType.ToString() + "+" +
                                   shopItem.ShopItemData.ItemID + ":" + shopItem.Price);
                GA_Design.NewEvent("RESOURCE_SINK+coin+" +
                                   shopItem.ShopItemData.ItemType.ToString() + ":" +
                                   shopItem.ShopItemData.ItemID + ":" + shopItem.Price);
                GA_Design.NewEvent("PURCHASE+coin");
            }
            else if (shopItem.CurrentItemContainer.BuyShopWithOtherCurrencyType(shopItem))
            {
            }
        }

        private void OnAfterShopItemContainerChanged(ShopItemContainerChangedEvent obj)
        {
            // Every tab button is bound to this window again after any container changes its item.
            InitializeShopTabButtons();
        }
        #endregion

        #region Private Functions
        private void InitializeShop()
        {
            // Reads magnetList.Count, so InitializeMagnets has to run first, or magnetList is
            // still null.
            Debug.Log(" magnet list count "+magnetList.Count);
            UpdateCurrentContainer();
        }
        
        /// <summary>
        /// Collects the magnet names of every item of type Skins and drops duplicates. For example,
        /// items with [A, B] and [B, C] give three entries: A, B and C.
        /// </summary>
        private void InitializeMagnets()
        {
            var skinItemDataSoList = skinShopData.GetShopData().Where(x => x.ItemType == ShopItemType.Skins).ToList();

           
            
            magnetList = new List<string>();
            for (int i = 0; i < skinItemDataSoList.Count; i++)
            {
                var item = skinItemDataSoList[i].Magnets;
                foreach (var list in item)
                {
                    Debug.Log($"<color=green> magnetList: {list} </color>");
                    
                    magnetList.Add(list);
                }
            }

            var list1 = magnetList.Distinct().ToList();
            
            // Distinct().ToList() built a separate list, so clearing the old list leaves list1
            // intact before it replaces the field.
            magnetList.Clear();
            magnetList = list1;

            Debug.Log($"<color=orange> magnetList count: {magnetList.Count} </color>");            
            foreach (var value in list1)
            {
                Debug.Log($"<color=cyan> magnetList: {value} </color>");            
            }
        }

        /// <summary>
        /// Refreshes each container of the shown menu only; hidden menus are not touched.
        /// </summary>
        public void UpdateAllShop()
        {
            for(var i = 0; i < currentSkinShopMenu.ShopItemContainers.Length; i++)
            {
                currentSkinShopMenu.ShopItemContainers[i].UpdateAllItems();
            }
        }

        /// <summary>
        /// Picks the first container in the shown menu that matches both the current category and
        /// the current tab and is active in the hierarchy. When none qualifies it throws, so every
        /// reachable category-tab pair needs such a container.
        /// </summary>
        private void UpdateItemContainer()
        {
            for(var i = 0; i < currentSkinShopMenu.ShopItemContainers.Length; i++)
            {
                if(currentSkinShopMenu.ShopItemContainers[i].Category != CurrentCategory ||
                    currentSkinShopMenu.ShopItemContainers[i].ShopTab != CurrentShopTab ||
                    currentSkinShopMenu.ShopItemContainers[i].RectTransform.gameObject.activeInHierarchy == false
                )
                    continue;
                currentItemContainer = currentSkinShopMenu.ShopItemContainers[i];
                return;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Stops at the first container in any menu that holds itemId, and does nothing when no
        /// container holds it. Both fields are set before the calls, so ChangeShopTab already shows
        /// the target menu, and ChangeCategory then keeps that tab because the category's pair
        /// lists it.
        /// </summary>
        public void RedirectToItem(string itemId)
        {
            foreach(var menu in skinShopMenus)
            {
                foreach(var container in menu.ShopItemContainers)
                {
                    if(container.TryGetShopItem(itemId, out var shopItem) == false)
                        continue;

                    CurrentCategory = container.Category;
                    CurrentShopTab = container.ShopTab;
                    ChangeShopTab(CurrentShopTab);
                    ChangeCategory(CurrentCategory);

                    return;
                }
            }
        }
        private void InitiliazeShopItems()
        {
            InitializeCategories();

            for(var i = 0; i < skinShopMenus.Length; i++)
            {
                skinShopMenus[i].InitializeShopItems(inventorySystem);
            }
        }

        private void InitializeCategories()
        {
            for(var i = 0; i < shopCategoryButtons.Length; i++)
            {
                // Each button reports clicks with its own inspector category to ChangeCategory.
                shopCategoryButtons[i].SetShop(this);
            }
            InitializeShopTabButtons();

            // The first category and its first tab are the starting selection and must exist as
            // a menu, or the container lookup throws.
            ChangeCategory(categoryTabPair[0].Category);
            ChangeShopTab(categoryTabPair[0].ShopTabs[0]);
        }

        /// <summary>
        /// Binds each tab button to this window so that its clicks reach ChangeShopTab. This also
        /// runs again after every container change event.
        /// </summary>
        private void InitializeShopTabButtons()
        {
            for(var i = 0; i < shopTabButtons.Length; i++)
            {
                shopTabButtons[i].SetShop(this);
            }
        }
        #endregion
        
        #region Public Functions
        
        /// <summary>
        /// A category whose tabs do not hold the current tab opens on its first tab.
        /// </summary>
        public void ChangeCategory(ShopCategory shopCategory)
        {
            // Assigned before the button update because the buttons compare against it.
            CurrentCategory = shopCategory;
            UpdateCategoryButtons();

            CategoryTabPair pair = categoryTabPair.First(x => x.Category == shopCategory);
            // For example, when the current tab is Magnet and the new category's tabs start with
            // Head without listing Magnet, the tab becomes Head. When the current tab is kept,
            // ChangeShopTab is not called, so the menu on screen stays as it was.
            if (!pair.ShopTabs.Contains(CurrentShopTab))
                ChangeShopTab(pair.ShopTabs[0]);
        }

        private void UpdateCategoryButtons()
        {
            // The chosen category shows selected and the others not; the tabs follow.
            for(int i = 0; i < shopCategoryButtons.Length; i++)
            {
                if(shopCategoryButtons[i].ShopCategory == CurrentCategory)
                    shopCategoryButtons[i].OnSelected();
                else
                    shopCategoryButtons[i].OnDeselected();
            }

            UpdateShopTabButtons();
        }

        /// <summary>
        /// Changes only the tab and the menus; the category buttons are left as they were.
        /// </summary>
        public void ChangeShopTab(ShopTabs shopTab)
        {
            CurrentShopTab = shopTab;
            UpdateShopMenus();
        }

        /// <summary>
        /// Hides each menu that does not match the current category and tab, deactivates its
        /// containers, and shows the matching one as currentSkinShopMenu. If several menus match,
        /// the last one wins. Deactivating the other containers means the activeInHierarchy checks
        /// that follow only see the shown menu. UpdateItemContainer then throws if nothing
        /// qualifies.
        /// </summary>
        private void UpdateShopMenus()
        {
            for(var i = 0; i < skinShopMenus.Length; i++)
            {
                if(skinShopMenus[i].ShopCategory != CurrentCategory ||
                    skinShopMenus[i].ShopTabs != CurrentShopTab
                )
                {
                    // A zero duration hides or shows the menu at once.
                    skinShopMenus[i].CanvasGroup.Disappear(0);

                    foreach(var item in skinShopMenus[i].ShopItemContainers)
                    {
                        item.RectTransform.gameObject.SetActive(false);
                    }

                    continue;
                }

                currentSkinShopMenu = skinShopMenus[i];

                skinShopMenus[i].CanvasGroup.Appear(0);

                foreach(var item in skinShopMenus[i].ShopItemContainers)
                {
                    item.RectTransform.gameObject.SetActive(true);
                }
                
                UpdateCurrentContainer();

            }

            UpdateItemContainer();
        }

        /// <summary>
        /// Refreshes each active container of the matching menu, and currentItemContainer ends on
        /// the last one visited. A Color-category container on the Head tab is reset with a null
        /// change and InitilizeColor instead of UpdateAllItems.
        /// </summary>
        private void UpdateCurrentContainer()
        {
            for(var i = 0; i < skinShopMenus.Length; i++)
            {
                if(skinShopMenus[i].ShopCategory != CurrentCategory ||
                    skinShopMenus[i].ShopTabs != CurrentShopTab
                )
                {
                    continue;
                }

                for(var j = 0; j < skinShopMenus[i].ShopItemContainers.Length; j++)
                {
                    if(skinShopMenus[i].ShopItemContainers[j].RectTransform.gameObject.activeInHierarchy)
                    {
                        if (skinShopMenus[i].ShopItemContainers[j].Category == ShopCategory.Color &&
                            CurrentShopTab == ShopTabs.Head)
                        {
                            skinShopMenus[i].ShopItemContainers[j].OnContainerChanged(null);

                            skinShopMenus[i].ShopItemContainers[j].InitilizeColor();
                        }
                        else
                        {
                            skinShopMenus[i].ShopItemContainers[j].UpdateAllItems();
                        }

                        currentItemContainer = skinShopMenus[i].ShopItemContainers[j];
                    }
                }
            }
        }

        /// <summary>
        /// Deselects every tab button, then selects each tab button listed in the current
        /// category's pair. The current tab is not singled out from the others in that category.
        /// </summary>
        private void UpdateShopTabButtons()
        {
            for(int i = 0; i < shopTabButtons.Length; i++)
            {
                shopTabButtons[i].OnDeselected();
            }

            for(int i = 0; i < categoryTabPair.Length; i++)
            {
                // Only the chosen category's tab buttons show.
                if(categoryTabPair[i].TabParent != null)
                    categoryTabPair[i].TabParent.SetActive(categoryTabPair[i].Category == CurrentCategory);

                if(categoryTabPair[i].Category != CurrentCategory) continue;

                for(int j = 0; j < categoryTabPair[i].ShopTabs.Length; j++)
                {
                    for(int k = 0; k < shopTabButtons.Length; k++)
                    {
                        if(shopTabButtons[k].ShopTab != categoryTabPair[i].ShopTabs[j]) continue;

                        shopTabButtons[k].OnSelected();
                    }
                }
            }
        }
        #endregion

        #region Buy Random Section
        
        
        /// <summary>
        /// The tapped event is sent even when the method returns early. The branches reduce to
        /// this: in Color, the pick costs a fixed 30 coins; elsewhere it costs SkinPriceWithGem.
        /// For example, with a price of 100 and 80 coins outside Color, the warning toast shows and
        /// nothing is spent.
        /// </summary>
        public void _OnClaimWithGemButtonClicked()
        {
            EventManager.Send(ShopUnlockRandomButtonTappedEvent.Create());
            // With nothing left to unlock, no coins are spent (the pick would never end).
            if(currentSkinShopMenu.ShopItemContainers.All(container => container.IsOutOfStock()))
                return;

            var OutOfStockSkinCost = 0;
            foreach(var item in currentSkinShopMenu.ShopItemContainers)
            {
                if(item.IsOutOfStock())
                {
                    OutOfStockSkinCost += item.CurrentShopItem.ShopItemData.Price;
                }
            }
            if(CurrentCategory == ShopCategory.Color && coin.Currency >= 30)
            {
                SpendGemAndUnlockRandom();
            }
            
            else if(currentSkinShopMenu.ShopItemContainers.Any(container => container.IsOutOfStock())
                    && coin.Currency >= skinShopData.SkinPriceWithGem && CurrentCategory != ShopCategory.Color)
            {
                SpendGemAndUnlockRandom();
            }
            
            else if(currentSkinShopMenu.ShopItemContainers.Any(container => container.IsOutOfStock()))
            {
                NotEnoghGameWarning();
            }
            else if(coin.Currency >= skinShopData.SkinPriceWithGem && CurrentCategory != ShopCategory.Color)
            {
                SpendGemAndUnlockRandom();
            }
            else
            {
                NotEnoghGameWarning();
            }
        }

        public void _OnClaimWithRewardedVideoButtonClicked()
        {
            // Uses the same guard as the coin button; watching the video costs no coins.
            if(currentSkinShopMenu.ShopItemContainers.All(container => container.IsOutOfStock()))
                return;

            var nameMax = $"OpenRandomShopVideo{CurrentCategory.ToString()}";
            // Only success is handled; OnShowRewardedVideoSuccess runs the unlock with isRewarded
            // set to true.
            EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, OnShowRewardedVideoSuccess, null, null));
        }

        private void OnRewardedAdReadyCallback(bool isReady)
        {
            // Shows the rewarded-video button only while an ad is reported ready.
            openRandomWithRewardedVideo.SetActive(isReady);
        }

        /// <summary>
        /// Charges the coins through a negative AddCurrency; the callers have already checked the
        /// balance.
        /// </summary>
        private void SpendGemAndUnlockRandom()
        {
            if(CurrentCategory == ShopCategory.Color)
                coin.AddCurrency(-30);
            else
                coin.AddCurrency(-(this.skinShopData.SkinPriceWithGem));
                // Despite its indentation, this line runs after either charge, because the else
                // covers only the line above it.
                UnlockRandom(false);
            // UnlockRandom only starts the coroutine, so this refresh and the save run before the
            // pick is made; the coroutine saves the inventory itself when it finishes.
            UpdateAllShop();

            SaveSystem.Instance.SaveAll();

            // The pooled effect plays at three times its scale and goes back to the pool after 3
            // seconds.
            GameObject effectGameObject = LeanPool.Spawn(skinShopData.OpenRandomItemParticle);
            effectGameObject.transform.position = currentItemContainer.transform.position;
            effectGameObject.transform.localScale = Vector3.one * 3;
            effectGameObject.GetComponent<ParticleSystem>().Play(true);
            LeanPool.Despawn(effectGameObject, 3);
        }

        private void NotEnoghGameWarning()
        {
            ShowToastMessage("Not enough coins");
        }

        private void ShowToastMessage(string toastMessage)
        {
            WindowSystem.Instance.Get<ToastMessageWindow>().ShowPanel(toastMessage);
        }
        
        private void OnShowRewardedVideoSuccess()
        {
            EventManager.Send(RewardedShopMoneyEvent.Create());
            // Sends the rewarded event and starts the same unlock as the coin path, but the item
            // is marked as rewarded-spent.
            UnlockRandom(true);

            SaveSystem.Instance.SaveAll();

            var effectGameObject = LeanPool.Spawn(skinShopData.OpenRandomItemParticle);
            effectGameObject.transform.position = currentItemContainer.transform.position;
            effectGameObject.transform.localScale = Vector3.one * 3;
            effectGameObject.GetComponent<ParticleSystem>().Play(true);
            LeanPool.Despawn(effectGameObject, 3);
        }
        
        private void UnlockRandom(bool isRewarded)
        {
            // Runs on this MonoBehaviour, so deactivating its GameObject stops the pick before any
            // item is marked.
            StartCoroutine(UnlockRandomItemCoroutine(isRewarded));
        }

        IEnumerator UnlockRandomItemCoroutine(bool isRewarded)
        {
            // For example, a time of 2 and 10 steps gives a wait of 0.2 seconds per step.
            WaitForSeconds delayTime = new WaitForSeconds(randomSelectionTime / randomSelectionStepCount);

            // The upper bound of the integer Range is exclusive, so with 4 containers the index
            // falls between 0 and 3.
            int randomIndex = Random.Range(0, currentSkinShopMenu.ShopItemContainers.Length);

            // Redraws until it hits a container that is not out of stock. The loop ends only
            // because both buttons return early when every container is out of stock.
            while(currentSkinShopMenu.ShopItemContainers[randomIndex].IsOutOfStock())
            {
                randomIndex = Random.Range(0, currentSkinShopMenu.ShopItemContainers.Length);
            }

            // The candidates are the items in that container that are not owned, gem-spent or
            // rewarded-spent. At least one is needed, because Range(0, 0) returns 0 and indexing
            // an empty list throws.
            List<ShopItem> emptyShopItemContainers = currentSkinShopMenu
                .ShopItemContainers[randomIndex]
                .GetShopItems()
                .Where((x) =>
                {
                    return (x.IsOwned || x.IsGemSpent || x.IsRewardedSpent) == false;
                })
                .ToList();

            int resultPixedIndex = 0;
            for(var i = 0; i < randomSelectionStepCount; i++)
            {
                var key = emptyShopItemContainers[UnityEngine.Random.Range(0, emptyShopItemContainers.Count)];
                // Every step but the last passes 0.2 and the last passes 0; with 5 steps, steps 1
                // to 4 use 0.2 and step 5 uses 0.
                currentSkinShopMenu.ShopItemContainers[randomIndex].SetNextPreShopItem(
                    key,
                    (i + 1 < randomSelectionStepCount) ? 0.2f : 0f
                );

                // Records which candidate was shown last; that candidate becomes the result.
                resultPixedIndex = emptyShopItemContainers.IndexOf(key);

                yield return delayTime;

                UpdateAllShop();
            }

            // Lands on the last preview with no delay. With a step count of 0 the loop never runs,
            // so candidate 0 is chosen.
            currentSkinShopMenu.ShopItemContainers[randomIndex].SetNextPreShopItem(
                emptyShopItemContainers[resultPixedIndex],
                0f
            );

            // The mark decides which spent flag the item keeps; its container is refreshed right
            // after.
            if(isRewarded)
            {
                currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.SetRewardedSpent();   
                currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.CurrentItemContainer.UpdateAllItems();
            }
            else
            {
                currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.SetGemSpent();
                currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.CurrentItemContainer.UpdateAllItems();
            }

            // Saves the inventory once the item is marked, then announces the unlocked item's ID
            // and type.
            SaveSystem.Instance.Save(inventorySystem);
            ShopItemDataSO unlocked = currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData;
            EventManager.Send(ShopUnlockRandomEvent.Create(unlocked.ItemID, unlocked.ItemType.ToString()));

            // On the Magnet tab, the other candidates that share a magnet with the unlocked item
            // are filtered out, and up to four of the rest are marked out of stock.
            if (currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData.shopTab == ShopTabs.Magnet)
            {
                {
                    Debug.LogWarning("geliyor");
                    Debug.LogWarning("geliyor " + currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData.Magnets[0]);
                    Debug.LogWarning("geliyor " + currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData.Magnets[1]);
                    
                    
                    Debug.LogWarning("geliyor listy count: " + emptyShopItemContainers.Count);
                    // The loop runs backward so removing an entry does not shift the ones still to
                    // check.
                    for (int i = emptyShopItemContainers.Count -1 ;i >= 0; i--)
                    {
                      
                        Debug.LogWarning("geliyor " + currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData.Magnets.Contains(emptyShopItemContainers[i].ShopItemData.Magnets[0]) + " - " + emptyShopItemContainers[i].ShopItemData.ItemID + "--" + emptyShopItemContainers[i].ShopItemData.Magnets[0] + " i: " + i);
                        
                        // Each candidate needs at least one magnet entry. The unlocked item is
                        // still in the list and its first magnet is in its own set, so it is
                        // removed here. For example, if the unlocked item has [A, B], candidates
                        // whose first magnet is A or B drop out.
                        if (currentSkinShopMenu.ShopItemContainers[randomIndex].CurrentShopItem.ShopItemData.Magnets.Contains(emptyShopItemContainers[i].ShopItemData.Magnets[0]))
                        {
                            emptyShopItemContainers.RemoveAt(i);
                        }
                    }
                }

                Debug.LogWarning("geliyor son listy : " + emptyShopItemContainers.Count);

                foreach (var customcontainer in emptyShopItemContainers)
                {
                    Debug.LogWarning("geliyor son listy : " + customcontainer.ShopItemData.ItemID);

                    foreach (var magnets in customcontainer.ShopItemData.Magnets)
                    {
                        Debug.LogWarning("geliyor magnets : " + magnets);
                    }

                }


                // Marks the first four remaining candidates in list order, or fewer when fewer
                // remain.
                foreach (var customcontainer in emptyShopItemContainers.Take(4))
                    customcontainer.SetOutOfStock();
            }
        }

        /// <summary>
        /// For each data entry whose ID and type match the prize, visits each container in each
        /// menu that holds it, switches the category and tab to that menu when needed, and
        /// refreshes the container.
        /// </summary>
        public void ShowCorrespondingCategory(ShopItemDataSO bestPrizeItem)
        {
            for(int i = 0; i < skinShopData.GetShopData().Count; i++)
            {
                if(skinShopData.GetShopData()[i].ItemID != bestPrizeItem.ItemID||
                    skinShopData.GetShopData()[i].ItemType != bestPrizeItem.ItemType) continue;
                
                
                for(int j = 0; j < skinShopMenus.Length; j++)
                {
                    for(int k = 0; k < skinShopMenus[j].ShopItemContainers.Length; k++)
                    {
                        if(skinShopMenus[j].ShopItemContainers[k].IsContains(skinShopData.GetShopData()[i]) == false)
                            continue;
                        
                        if(skinShopMenus[j].ShopCategory != CurrentCategory)
                            ChangeCategory(skinShopMenus[j].ShopCategory);
                        
                        // Also switches when the tab matches but a different menu with the same
                        // pair is the one shown.
                        if(skinShopMenus[j].ShopTabs != CurrentShopTab || skinShopMenus[j] != currentSkinShopMenu)
                        {
                            ChangeShopTab(skinShopMenus[j].ShopTabs);

                            UpdateShopMenus();
                        }
                        
                        // Refreshes the matched container.
                        skinShopMenus[j].ShopItemContainers[k].UpdateAllItems();
                    }
                }
            }
        }
        #endregion
    }
}
