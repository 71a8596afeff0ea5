/*
 * Two event types for grocery shop purchases, one for success and one for failure. Each carries
 * the shop item id and the price type of the button used. Their Create methods get an instance
 * through the base CustomEvent Create and fill both fields before returning it.
 */
using LanroTra.Shop.Grocery;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Shop.Events
{
	public class GroceryShopItemBoughtEvent : CustomEvent
	{
		public string groceryShopId;
		public GroceryShopItemPriceType buttonPriceType;

		public static GroceryShopItemBoughtEvent Create(string groceryShopId, GroceryShopItemPriceType priceType)
		{
			var groceryShopItemBoughtEvent = Create<GroceryShopItemBoughtEvent>();
			groceryShopItemBoughtEvent.groceryShopId = groceryShopId;
			groceryShopItemBoughtEvent.buttonPriceType = priceType;
			return groceryShopItemBoughtEvent;
		}
	}

	public class GroceryShopItemBoughtFailEvent : CustomEvent
	{
		public string groceryShopId;
		public GroceryShopItemPriceType buttonPriceType;

		public static GroceryShopItemBoughtFailEvent Create(string groceryShopId, GroceryShopItemPriceType priceType)
		{
			var groceryShopItemBoughtFailEvent = Create<GroceryShopItemBoughtFailEvent>();
			groceryShopItemBoughtFailEvent.groceryShopId = groceryShopId;
			groceryShopItemBoughtFailEvent.buttonPriceType = priceType;
			return groceryShopItemBoughtFailEvent;
		}
	}
}
