using LanroTra.PublisherEvents;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.ConnectionSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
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
			this.RewardedVideoStackCount = this.GetRewardedVideoStack(shopItemData.ItemID);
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

		private void ShouldTurnOffStack(bool shouldTurnOffStack)
		{
			this.stackCountParent.SetActive(!shouldTurnOffStack);
		}

		/// <summary>
		/// An owned item owes no ads, however it came to be owned.
		/// </summary>
		private int GetRewardedVideoStack(string itemID)
		{
			return this.IsOwned ? this.MaxRewardedVideoCount : Mathf.Clamp(this.inventorySystem.GetRewardedItemAdCount(itemID), 0, this.MaxRewardedVideoCount);
		}

		public override void OnClick()
		{
			// An owned item is equipped free, as a bought one is, instead of another ad.
			if (this.inventorySystem.IsItemUnlocked(this.shopItemData.ItemID))
			{
				base.OnClick();
			}
			else if (ConnectionSystem.InternetReachable)
			{
				// Asks whether an ad is ready; the answer comes once, per click.
				EventManager.Send(IsRewardedAdReadyEvent.Create(RewardedStatus.RewardedType.Other, this.OnRewardedVideoReady));
			}
			else
			{
				WindowSystem.Instance.Get<ToastMessageWindow>()?.ShowPanel("There Is No Internet Connection, Items From This Tab Will Be Given For Free!");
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
			this.animator.enabled = false;
			this.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, this.OnShowRewardedVideoSuccess, null, null));
		}

		private void OnShowRewardedVideoSuccess()
		{
			// Success counts the ad toward the item (the last one buys and equips it), refreshes the
			// item and plays claim sounds.
			EventManager.Send(ShopRewardedVideoIncreaseEvent.Create(this.shopItemData.ItemID));
			EventManager.Send(RewardedShopEvent.Create(this.shopItemData.ItemID, this.shopItemData.ItemType.ToString()));
			this.InitializeData(this.inventorySystem);
			this.animator.enabled = true;
			SoundSystem.Instance.PlayUI(name: "ClaimItemButton");
			SoundSystem.Instance.PlayUI(name: "NewAddSound");
		}

		public override void Buy()
		{
			// Bought outright, the item is owned and equipped.
			EventManager.Send(ShopItemBoughtEvent.Create(this.shopItemData));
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
