using LanroTra.Systems;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.MAX;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Windows;
using LanroTra.UI.GroceryShop.Events;
using UI;
using UnityEngine;

namespace LanroTra.UI.GroceryShop
{
    public partial class GroceryShopUiRewardedItem : GroceryShopUiItem
    {
        private IWindow _baseWindow;
        private LevelSystem _levelSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;

        protected IWindow baseWindow =>
            _baseWindow ??= windowManager.GetWindow(LanroTra.Systems.Windows.GroceryShop.GroceryShopWindow.EventName);

        protected LevelSystem levelSystem => _levelSystem ??= SystemManager.GetSystem<LevelSystem>();

        protected RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= SystemManager.GetSystem<RemoteConfigurationSystem>();

        /// <summary>
        /// This item is unlocked by a rewarded ad instead of coins.
        /// </summary>
        public override void OnClicked() => _ShowRewardedAd();

        private void _ShowRewardedAd() => Ads.ShowRewardedAd(
            baseWindow,
            _ => OnRewardedVideoSucess(),
            OnRewardedVideoFailOrSkipped,
            events => this.AddObserver(
                IsRewardedVideoReady,
                IsRewardedVideoReadyEvent.EventName,
                events
            )
        );

        private void IsRewardedVideoReady(bool isReady)
        {
            if (!isReady)
            {
                GroceryShopPassIsLoadedStateEvent.Send(false);
            }
        }

        /// <summary>
        /// Success sends the next level index. The purchase itself is not recorded here.
        /// </summary>
        protected virtual void OnRewardedVideoSucess() => GroceryShopPassRewardedAdCompletedEvent.Send(levelSystem.NextLevelIndex);
        protected virtual void OnRewardedVideoFailOrSkipped() {}
        /// <summary>
        /// Left empty because the price is never shown.
        /// </summary>
        public override void SetPriceText() { }
        /// <summary>
        /// Replaces the base state handling with alpha only. Bought shows half transparent, and no
        /// currency observer is added.
        /// </summary>
        public override void UpdateStatu() => GetComponent<CanvasGroup>().alpha = groceryShopSystem.CheckIfBought(rewardObject) ? .5f : 1;
    }
}
