/*
 * Handles clicks and purchases for a shop item bought outright. A locked item shows its price and
 * goes through the base click. An unlocked one is set to the inventory again, and its container
 * refreshes every item.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using UnityEngine;

namespace LanroTra.UI.Shop
{
	public class NormalShopItem : ShopItem
	{
		public override void Buy()
		{
			// The bought event is sent before the item is added to the inventory.
			EventManager.Send(ShopItemBoughtEvent.Create(this.shopItemData));
			this.inventorySystem.SetItemToInventory(this.shopItemData.ItemID);
		}

		public override void InitializeData(InventorySystem inventorySystem)
		{
			bool shouldShowPrice = !inventorySystem.IsItemUnlocked(this.shopItemData.ItemID);
			base.SetShouldShowPrice(shouldShowPrice);
			base.InitializeData(inventorySystem);
		}

		public override void OnClick()
		{
			if (this.inventorySystem.IsItemUnlocked(this.shopItemData.ItemID))
			{
				this.inventorySystem.SetItemToInventory(this.shopItemData.ItemID);
				base.CurrentItemContainer.UpdateAllItems();
				return;
			}
			base.OnClick();
		}
	}
}
