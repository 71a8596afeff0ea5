using LanroTra.MonetizationSystems.Advertisements;
using LanroTra.MonetizationSystems.Advertisements.Events;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.Shop
{
	/// <summary>
	/// Item unlocked after MaxRewardedVideoCount rewarded ads; shows progress as "watched/max".
	/// </summary>
	public class RewardedVideoShopItem : ShopItem
	{
		public override void InitializeData(InventorySystem inventorySystem)
		{
			base.InitializeData(inventorySystem);
			this.inventorySystem = inventorySystem;
			this.stackCountParent.SetActive(true);
			this.UpdateRewardedVideoStack(this.shopItemData);
		}

		private void UpdateRewardedVideoStack(ShopItemDataSO shopItemData)
		{
			this.RewardedVideoStackCount = this.GetRewardedVideoStack(shopItemData.Id);
			this.SetRewardedVideoStack(this.RewardedVideoStackCount);
		}

		private void SetRewardedVideoStack(int rewardedVideoStack)
		{
			this.stackCountText.text = rewardedVideoStack + "/" + this.MaxRewardedVideoCount;
			// The stack is turned off only on an exact match with the max; GetRewardedVideoStack
			// clamps so larger counts still match.
			bool shouldTurnOffStack = rewardedVideoStack == this.MaxRewardedVideoCount;
			this.ShouldTurnOffStack(shouldTurnOffStack);
		}

		private int GetRewardedVideoStack(string itemID)
		{
			return Mathf.Clamp(this.inventorySystem.FindNextItemTabType(itemID).repeatableCount, 0, this.MaxRewardedVideoCount);
		}

		public override void OnClick()
		{
			// Already fully unlocked items open their shop tab instead of another ad.
			if (this.inventorySystem.FindRepeatableItemCount(this.shopItemData.Id) >= this.MaxRewardedVideoCount)
			{
				Events.Publish<OpenShopTabCommand>(new OpenShopTabCommand(this.shopItemData.ShopTab.shopTab), true);
			}
			else if (InternetController.IsInternetAvailable())
			{
				// Listens for ad readiness and success; each handler unsubscribes itself, so
				// repeated clicks before then add more bindings.
				Events.ListenTo<OnRewardedReadyEvent>(new EventBind<OnRewardedReadyEvent>(this.OnRewardedVideoReady), false, null);
				Events.ListenTo<OnRewardedVideoShowSuccessEvent>(new EventBind<OnRewardedVideoShowSuccessEvent>(this.OnShowRewardedVideoSuccess), false, null);
			}
			else
			{
				Events.Publish<ShowSecondaryWindowCommand>(new ShowSecondaryWindowCommand("There Is No Internet Connection, Items From This Tab Will Be Given For Free!"), false);
			}
		}

		private void OnRewardedVideoReady(bool isReady)
		{
			if (this.scaleDownRoutine != null)
			{
				base.StopCoroutine(this.scaleDownRoutine);
			}
			this.scaleDownRoutine = null;
			this.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			// A not-ready result keeps listening for a later ready event.
			if (!isReady)
			{
				return;
			}
			Events.UnListenTo<OnRewardedReadyEvent>(new EventBind<OnRewardedReadyEvent>(this.OnRewardedVideoReady));
			this.animator.enabled = false;
			this.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			Events.Publish<OnRewardedVideoWatchRequestedEvent>(default(OnRewardedVideoWatchRequestedEvent), false);
			Events.Publish<ClosePurchaseCanvasCommand>(new ClosePurchaseCanvasCommand(true), true);
		}

		private void OnShowRewardedVideoSuccess()
		{
			// Success grants and equips the item, refreshes the shop and plays claim sounds.
			Events.UnListenTo<OnRewardedVideoShowSuccessEvent>(new EventBind<OnRewardedVideoShowSuccessEvent>(this.OnShowRewardedVideoSuccess));
			this.inventorySystem.AddItemToInventory(this.shopItemData.Id);
			this.inventorySystem.SetItemToInventory(this.shopItemData.Id);
			Events.Publish<RefreshShopWindowCommand>(new RefreshShopWindowCommand(this.shopItemData.Id, this.shopItemData), true);
			Events.Publish<ShowPopupWindowCommand>(new ShowPopupWindowCommand(this.rect, this.shopItemData, PopupType.NoMoney), false);
			this.animator.enabled = true;
			Events.Publish<PlaySoundCommand>(new PlaySoundCommand("ClaimItemButton", 0f, false), false);
			Events.Publish<PlaySoundCommand>(new PlaySoundCommand("NewAddSound", 0f, false), false);
		}

		public override void Buy()
		{
			this.inventorySystem.AddItemToInventory(this.shopItemData.Id);
			// Items with a shade show and swap the shade and skip equipping the item itself.
			if (this.displayData.Shade != null)
			{
				Events.Publish<ShowPopupWindowCommand>(new ShowPopupWindowCommand(this.rect, this.displayData.Shade, PopupType.NoMoney), false);
				Events.Publish<InventorySwapItemCommand>(new InventorySwapItemCommand(this.displayData.Shade.Id), false);
				return;
			}
			if (this.ShouldSkipSwapToInventory())
			{
				return;
			}
			this.inventorySystem.SetItemToInventory(this.shopItemData.Id);
		}

		public int RewardedVideoStackCount;

		public int MaxRewardedVideoCount;

		[SerializeField]
		private TextMeshProUGUI stackCountText;

		[SerializeField]
		private GameObject stackCountParent;

		private InventorySystem inventorySystem;
	}
}
