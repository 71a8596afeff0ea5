/*
 * Shop entry paid for by watching a rewarded video instead of spending currency. A click sends a
 * request event carrying success and failure callbacks. On success the entry announces completion
 * with the item's ID, records the purchase and refreshes. Its status only dims an owned entry, and
 * no price text is written.
 */
using LanroTra.PublisherEvents;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.UI.GroceryShop
{
    public partial class GroceryShopUiRewardedItem : GroceryShopUiItem
    {
        private IWindow _baseWindow;
        private LevelSystem _levelSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;

        protected IWindow baseWindow =>
            _baseWindow ??= WindowSystem.Instance.Get<GroceryShopWindow>();

        protected LevelSystem levelSystem => _levelSystem ??= LevelSystem.Instance;

        protected RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;

        /// <summary>
        /// The base TryBuy, with its currency check and spending, is bypassed entirely.
        /// </summary>
        public override void OnClicked() => _ShowRewardedAd();

        /// <summary>
        /// Failure and skip share one empty handler, so either outcome leaves the item unbought and
        /// unchanged.
        /// </summary>
        private void _ShowRewardedAd() => EventManager.Send(ShowRewardedVideoEvent.Create(
            RewardedStatus.RewardedType.Other,
            OnRewardedVideoSucess,
            OnRewardedVideoFailOrSkipped,
            OnRewardedVideoFailOrSkipped
        ));

        /// <summary>
        /// Success passes the item: it is bought for the ad, as the coin items are for coins.
        /// </summary>
        protected virtual void OnRewardedVideoSucess()
        {
            // The completion event goes out before BuyItem records the purchase.
            EventManager.Send(GroceryShopRewardedCompletedEvent.Create(rewardObject.GroceryShopID));
            groceryShopSystem.BuyItem(rewardObject);
            UpdateStatu();
        }
        protected virtual void OnRewardedVideoFailOrSkipped() {}
        public override void SetPriceText() { }
        /// <summary>
        /// Replaces the base three-state look and its currency subscription: alpha is 0.5 when
        /// owned and 1 otherwise, and the Button is never disabled.
        /// </summary>
        public override void UpdateStatu() => GetComponent<CanvasGroup>().alpha = groceryShopSystem.CheckIfBought(rewardObject) ? .5f : 1;
    }
}
