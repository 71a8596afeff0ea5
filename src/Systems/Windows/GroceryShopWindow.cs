using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Debugging;
using LanroTra.Managers;
using LanroTra.UI.GroceryShop;
using Lean.Pool;
using System.Collections;
using UnityEngine;

namespace LanroTra.Systems.Windows
{
    /// <summary>
    /// Shop screen: on appearing, pairs each basket child with its offer slot and fills the slot
    /// from the matching pool.
    /// </summary>
    public class GroceryShopWindow : BaseWindow
    {
        private GroceryShopSystem _groceryShopSystem;

        [SerializeField] private GroceryShopUiItem cheapShopItem;
        [SerializeField] private GroceryShopUiItem expensiveShopItem;

        [SerializeField] private GroceryShopUiRewardedItem rewardedShopItem;

        /// <summary>
        /// Looked up lazily from GameManager on first use and cached, so the window does not depend
        /// on GameManager being ready when it is created.
        /// </summary>
        private GroceryShopSystem groceryShopSystem
        {
            get
            {
                if (_groceryShopSystem == null)
                    _groceryShopSystem = GameManager.Instance.GroceryShopSystem;
                return _groceryShopSystem;
            }
        }

        protected override void Initialize()
        {
        }
        protected override IEnumerator AppearProgress()
        {
            // Includes inactive children, so hidden offer slots are still matched and still draw a
            // basket from their pool.
            IBasket[] activeBaskets = GetComponentsInChildren<IBasket>(true);

            for(int i = 0; i < activeBaskets.Length; i++)
            {
                // Slots are matched by GameObject identity; a basket child that is none of the
                // three serialized items falls through to the locked branch.
                if (activeBaskets[i].gameObject == cheapShopItem.gameObject)
                    SetShopUiItem(cheapShopItem, groceryShopSystem.cheapBasketPool.GetBasket(out var obj1));
                else if(activeBaskets[i].gameObject == expensiveShopItem.gameObject)
                    SetShopUiItem(expensiveShopItem, groceryShopSystem.expensiveBasketPool.GetBasket(out var obj2));
                else if(activeBaskets[i].gameObject == rewardedShopItem.gameObject)
                {
                    var obj3 = groceryShopSystem.rewardedBasketPool.GetBasket();
                    // The rewarded slot also receives the pool's Amount; the basket taken here is
                    // not despawned.
                    rewardedShopItem.SetData(obj3.GetBasketData, groceryShopSystem.rewardedBasketPool.Amount);
                }
                else
                {
                    // A locked basket is taken from its pool and despawned straight back.
                    var obj3 = groceryShopSystem.lockedBasketPool.GetBasket();
                    LeanPool.Despawn(obj3.gameObject);
                }
            }

            // Returning null makes the appear step run synchronously, with no coroutine to wait
            // on.
            return null;
        }
        protected override IEnumerator DisappearProgress()
        {
            return null;
        }

        /// <summary>
        /// Copies the basket's data into the slot, then despawns the basket, because only its data
        /// is shown.
        /// </summary>
        private void SetShopUiItem(GroceryShopUiItem shopUiItem, BasketObject basketObject)
        {
            shopUiItem.SetData(basketObject.BasketData);
            LeanPool.Despawn(basketObject.gameObject);
        }

        public void LoadNextLevel()
        {
            StartCoroutine(CR_LoadLevel());
        }

        /// <summary>
        /// Saves the current map as the last level info only when it is past the latest saved one,
        /// so replaying an earlier level leaves saved progress untouched.
        /// </summary>
        private IEnumerator CR_LoadLevel()
        {
            SceneManager.LevelMap map = SceneManager.Instance.XmlDataProvider.Maps[SceneManager.Instance.CurrentLevelIndex];
            Debug.Log<SceneManager.LevelMap>(map);

            var sceneInfo = SceneManager.Instance.GetSceneTypeForXmlData(map);
            SceneManager.LevelInfoValue lastInfo = SceneManager.Instance.GetLastLevelInfoForXmlData(map);
            if (lastInfo.isPastLatest)
            {
                SceneManager.LevelInfo levelInfo = new SceneManager.LevelInfo(sceneInfo.sceneType, sceneInfo.randomSceneName, map.xmlPath);
                SceneManager.Instance.UpdateLastSavedLevelInfo(levelInfo);
            }
            // Waits 0.2 seconds before loading the next level.
            yield return new WaitForSeconds(0.2f);
            SceneManager.Instance.LoadNextLevel();
        }
    }
}
