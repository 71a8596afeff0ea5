using LanroTra.Systems.EventSystem;
using LanroTra.UI.Shop.Data;

namespace LanroTra.UI.Shop.Events
{
	/// <summary>
	/// Sent when a shop item is bought; InventorySystem owns, unlocks and equips it.
	/// </summary>
	public class ShopItemBoughtEvent : CustomEvent
	{
		public ShopItemDataSO ShopItemData { get; private set; }

		public static ShopItemBoughtEvent Create(ShopItemDataSO shopItemData)
		{
			var shopItemBoughtEvent = Create<ShopItemBoughtEvent>();
			shopItemBoughtEvent.ShopItemData = shopItemData;
			return shopItemBoughtEvent;
		}
	}

	/// <summary>
	/// The equipped fridge skin changed.
	/// </summary>
	public class FridgeSkinChangeEvent : CustomEvent<FridgeSkinChangeEvent>
	{
	}

	/// <summary>
	/// The equipped box skin changed.
	/// </summary>
	public class BoxSkinChangeEvent : CustomEvent<BoxSkinChangeEvent>
	{
	}

	/// <summary>
	/// The equipped magnets changed.
	/// </summary>
	public class MagnetChangeEvent : CustomEvent<MagnetChangeEvent>
	{
	}

	/// <summary>
	/// The equipped basket skin changed; IsBasketChanged tells the baskets to take it.
	/// </summary>
	public class BasketSkinChangeEvent : CustomEvent
	{
		public bool IsBasketChanged { get; private set; }

		public static BasketSkinChangeEvent Create(bool isBasketChanged)
		{
			var basketSkinChangeEvent = Create<BasketSkinChangeEvent>();
			basketSkinChangeEvent.IsBasketChanged = isBasketChanged;
			return basketSkinChangeEvent;
		}
	}
}
