/*
 * Keeps all categories on one page and tracks only which category is selected. GetItem searches
 * only the selected category's container. Once GoToShopItem finds the item there, it sets the
 * selection to the category named after the item's tab. OnEnable resets the selection to the first
 * category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.UI.Shop
{
	public class OnePageShopMenu : SkinShopMenu
	{
		public void OnEnable()
		{
			this.currentSelectionIndex = 0;
		}

		public override void InitializeShopItems(InventorySystem inventorySystem)
		{
			base.InitializeShopItems(inventorySystem);
		}

		public override void GoToShopItem(string itemID)
		{
			ShopItemTabPair item = this.GetItem(itemID);
			if (item == null)
			{
				return;
			}
			ShopTabs shopTabRarity = item.Tab;
			// Tab names map to plural category names. Tabs not listed leave the selection
			// unchanged, and any failure while looking up Sounds is swallowed.
			switch (shopTabRarity.ToString())
			{
			case "Shade":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Shades");
				return;
			case "Sound":
				try
				{
					this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Sounds");
				}
				catch
				{
				}
				return;
			case "Skate":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Skates");
				return;
			case "Wheel":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Wheels");
				return;
			case "Grip":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Grips");
				return;
			case "Middle":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Middles");
				return;
			case "Skin":
				this.currentSelectionIndex = base.GetIndex(this.CategoryPairs, "Skins");
				return;
			}
		}

		public override ShopItemTabPair GetItem(string itemID)
		{
			List<MorePageShopMenu.CategoryIndexPair> categoryPairs = this.CategoryPairs;
			// currentSelectionIndex must be a valid index into CategoryPairs, or the list indexer
			// throws.
			MorePageShopMenu.CategoryIndexPair categoryIndexPair = categoryPairs[this.currentSelectionIndex];
			ShopItemContainer container = categoryIndexPair.Container;
			ShopItem shopItem = (from x in container.Items
			where x.ShopItemData.ItemID.Equals(itemID)
			select x).FirstOrDefault<ShopItem>();
			ShopItemTabPair result = null;
			if (shopItem != null)
			{
				// Unlike MorePageShopMenu, the tab comes from the item's own data.
				result = new ShopItemTabPair { Item = shopItem, Tab = shopItem.ShopItemData.shopTab };
			}
			return result;
		}
	}
}
