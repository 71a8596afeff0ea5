using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.UI.Shop
{
	/// <summary>
	/// Item bought outright; once owned, a click equips it instead of buying again.
	/// </summary>
	public class NormalShopItem : ShopItem
	{
		public override void Buy()
		{
			// Adds the item and then equips it, in that order.
			this.inventorySystem.AddItemToInventory(this.shopItemData.Id);
			this.inventorySystem.SetItemToInventory(this.shopItemData.Id);
		}

		public override void InitializeData(InventorySystem inventorySystem)
		{
			// Price is shown only while the item is not owned, and must be set before the base
			// setup runs.
			bool shouldShowPrice = !inventorySystem.CheckItemInInventory(this.shopItemData.Id);
			base.SetShouldShowPrice(shouldShowPrice);
			base.InitializeData(inventorySystem);
		}

		public override void OnClick()
		{
			if (this.inventorySystem.CheckItemInInventory(this.shopItemData.Id))
			{
				this.inventorySystem.SetItemToInventory(this.shopItemData.Id);
				return;
			}
			base.OnClick();
		}
	}
}
