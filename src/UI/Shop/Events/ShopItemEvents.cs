using LanroTra.Systems.EventSystem;
using LanroTra.UI.Shop.Data;

namespace LanroTra.UI.Shop.Events
{
	/// <summary>
	/// Sent when a shop item is tapped; the shop window equips, buys or refuses it.
	/// </summary>
	public class ShopItemSelectedEvent : CustomEvent
	{
		public ShopItem ShopItem { get; private set; }

		public static ShopItemSelectedEvent Create(ShopItem shopItem)
		{
			var shopItemSelectedEvent = Create<ShopItemSelectedEvent>();
			shopItemSelectedEvent.ShopItem = shopItem;
			return shopItemSelectedEvent;
		}
	}

	/// <summary>
	/// Sent when a page's current item changed to another owned one.
	/// </summary>
	public class ShopItemContainerChangedEvent : CustomEvent
	{
		public ShopItemContainer ShopItemContainer { get; }
		public ShopItemDataSO ShopItemData { get; }

		public ShopItemContainerChangedEvent(ShopItemContainer shopItemContainer, ShopItemDataSO shopItemData)
		{
			ShopItemContainer = shopItemContainer;
			ShopItemData = shopItemData;
		}
	}
}
