/*
 * Fills the shop window's three offer slots from the grocery shop system each time the window
 * appears, and rebuilds the level when the player moves on. The system singleton is read through a
 * property and cached after the first read that finds it. AppearProgress matches each child item
 * to one of the serialized slots and hands it that slot's offer. SetShopUiItem then shows or hides
 * the slot. LoadNextLevel runs CR_LoadLevel as a coroutine so the reload can wait a short delay.
 */
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.PublisherEvents;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.GroceryShop;
using System.Collections;
using UnityEngine;

namespace LanroTra.Systems.Windows
{
    public class GroceryShopWindow : BaseWindow
    {
        /// <summary>
        /// Backing cache for groceryShopSystem; filled on the first read that finds a non-null
        /// Instance.
        /// </summary>
        private GroceryShopSystem _groceryShopSystem;

        [SerializeField] private GroceryShopUiItem cheapShopItem;
        [SerializeField] private GroceryShopUiItem expensiveShopItem;

        /// <summary>
        /// Passed to SetShopUiItem as a GroceryShopUiItem, so it must be convertible to that type.
        /// </summary>
        [SerializeField] private GroceryShopUiRewardedItem rewardedShopItem;

        private GroceryShopSystem groceryShopSystem
        {
            get
            {
                // While Instance stays null, every read tries again instead of caching the null.
                if (_groceryShopSystem == null)
                    _groceryShopSystem = GroceryShopSystem.Instance;
                return _groceryShopSystem;
            }
        }

        protected override void Initialize()
        {
        }
        protected override IEnumerator AppearProgress()
        {
            // Inactive children are included because an earlier appearance may have hidden an
            // empty slot. Without this, a hidden slot could never be refilled.
            GroceryShopUiItem[] activeBaskets = GetComponentsInChildren<GroceryShopUiItem>(true);

            for(int i = 0; i < activeBaskets.Length; i++)
            {
                // Slots are matched by GameObject identity; each takes the offer of its pool.
                if (activeBaskets[i].gameObject == cheapShopItem.gameObject)
                    SetShopUiItem(cheapShopItem, groceryShopSystem.ForceGetCheapItemByCurrentLevel());
                else if(activeBaskets[i].gameObject == expensiveShopItem.gameObject)
                    SetShopUiItem(expensiveShopItem, groceryShopSystem.ForceGetExpensiveItemByCurrentLevel());
                else if(activeBaskets[i].gameObject == rewardedShopItem.gameObject)
                    SetShopUiItem(rewardedShopItem, groceryShopSystem.ForceGetRewardedItemByCurrentLevel());
            }

            return null;
        }
        protected override IEnumerator DisappearProgress()
        {
            return null;
        }

        /// <summary>
        /// Shows the offer in its slot; a pool with nothing to offer hides the slot.
        /// </summary>
        private void SetShopUiItem(GroceryShopUiItem shopUiItem, BasketObject basketObject)
        {
            if (basketObject == null)
            {
                shopUiItem.gameObject.SetActive(false);
                return;
            }
            // Re-activation is needed because the same slot may have been hidden on an earlier
            // appearance.
            shopUiItem.gameObject.SetActive(true);
            shopUiItem.SetItem(basketObject);
        }

        public void LoadNextLevel()
        {
            StartCoroutine(CR_LoadLevel());
        }

        /// <summary>
        /// Closes the shop and the won window, and builds the next level again, so that the
        /// groceries just bought are among its baskets.
        /// </summary>
        private IEnumerator CR_LoadLevel()
        {
            // The order is: send the event, hide this window, press the won window's next button
            // if that window is registered, then wait.
            EventManager.Send(GroceryShopPopupNextLevelTappedEvent.Create());
            Disappear();
            WindowSystem.Instance.Get<GameWonWindow>()?._NextButton();
            // The unload and reload happen only after 0.2 seconds of scaled game time.
            yield return new WaitForSeconds(0.2f);
            // The current level is unloaded before the next one is configured and loaded.
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.ConfigureAndLoadLevel();
        }
    }
}
