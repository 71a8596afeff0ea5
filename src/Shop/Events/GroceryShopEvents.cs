using LanroTra.Shop.Grocery;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Shop.Events
{
	public class GroceryShopItemBoughtEvent : CustomEvent
	{
		public string groceryShopId;
		public GroceryShopItemPriceType buttonPriceType;

		/// <summary>
		/// The shown body always returns null, so callers must check for null before raising the
		/// event.
		/// </summary>
		public static GroceryShopItemBoughtEvent Create(string groceryShopId, GroceryShopItemPriceType priceType)
		{
			return null;
		}
	}

	public class GroceryShopItemBoughtFailEvent : CustomEvent
	{
		public string groceryShopId;
		public GroceryShopItemPriceType buttonPriceType;

		/// <summary>
		/// Mirrors the success event's fields, so listeners can match a failure to the same shop id
		/// and price type.
		/// </summary>
		public static GroceryShopItemBoughtFailEvent Create(string groceryShopId, GroceryShopItemPriceType priceType)
		{
			return null;
		}
	}
}
