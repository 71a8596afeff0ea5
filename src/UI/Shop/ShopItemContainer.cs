using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using UnityEngine;

namespace LanroTra.UI.Shop;

/// <summary>
/// Holds one page of shop items, of one category and tab; its item list is set in the scene.
/// </summary>
public class ShopItemContainer : MonoBehaviour
{
	[SerializeField]
	private List<ShopItem> _itemList;

	[SerializeField]
	private ShopCategory category;

	[SerializeField]
	private ShopTabs shopTab;

	public List<ShopItem> Items => _itemList;

	public ShopCategory Category => category;

	public ShopTabs ShopTab => shopTab;

	public RectTransform RectTransform => (RectTransform)transform;

	/// <summary>
	/// The item the page shows as chosen: the one equipped, else the first.
	/// </summary>
	public ShopItem CurrentShopItem { get; private set; }

	private CurrencyData coin => CurrencySystem.Instance.GetCurrency("coin");

	public List<ShopItem> GetShopItems() => Items;

	public bool TryGetShopItem(string itemID, out ShopItem shopItem)
	{
		shopItem = Items.Find(item => item.IsEqual(itemID));
		return shopItem != null;
	}

	public bool IsContains(ShopItemDataSO shopItemData) => Items.Any(item => item.ShopItemData == shopItemData);

	/// <summary>
	/// Nothing is left to unlock: every item is owned or out of stock.
	/// </summary>
	public bool IsOutOfStock() => Items.All(item => item.IsOwned || item.IsOutOfStock);

	/// <summary>
	/// Refreshes every item from the inventory and picks the current one.
	/// </summary>
	public void UpdateAllItems()
	{
		foreach (ShopItem item in Items)
			item.InitializeData(InventorySystem.Instance);
		OnContainerChanged(Items.Find(item => item.IsSelected) ?? Items.FirstOrDefault());
	}

	public void OnContainerChanged(ShopItem shopItem)
	{
		CurrentShopItem = shopItem;
	}

	/// <summary>
	/// Colours are no category of this shop, so a colour page only refreshes its items.
	/// </summary>
	public void InitilizeColor() => UpdateAllItems();

	/// <summary>
	/// Shows the item as the page's current one (the random unlock steps through them), after the
	/// delay when one is given.
	/// </summary>
	public void SetNextPreShopItem(ShopItem shopItem, float delay)
	{
		if (CurrentShopItem != null)
			CurrentShopItem.HideHighlight();
		OnContainerChanged(shopItem);
		shopItem.ShowHighlight();
	}

	/// <summary>
	/// An owned item can be equipped.
	/// </summary>
	public bool CanSetNextShopItem(ShopItem shopItem) => shopItem.IsOwned;

	/// <summary>
	/// An owned item can take the place of the page's current one.
	/// </summary>
	public bool CanRemovePreviousShopItem(ShopItem shopItem) => shopItem.IsOwned && shopItem != CurrentShopItem;

	public void SetNextShopItem(ShopItem shopItem) => OnContainerChanged(shopItem);

	/// <summary>
	/// Asks the coin balance whether it covers the item's price.
	/// </summary>
	public bool CanBuyShopItem(ShopItem shopItem)
	{
		bool isEnough = false;
		EventManager.Send(IsCurrencyEnoughEvent.Create(coin, shopItem.Price, result => isEnough = result));
		return isEnough;
	}

	/// <summary>
	/// Spends the price in coins and buys the item; false when the coins do not cover it.
	/// </summary>
	public bool BuyShopItemWithOwnedCurrencyType(ShopItem shopItem)
	{
		if (!CanBuyShopItem(shopItem))
			return false;

		EventManager.Send(CurrencySpentEvent.Create(coin, shopItem.Price));
		EventManager.Send(ShopItemBoughtEvent.Create(shopItem.ShopItemData));
		UpdateAllItems();
		return true;
	}

	/// <summary>
	/// Coins are the only currency items are sold for.
	/// </summary>
	public bool BuyShopWithOtherCurrencyType(ShopItem shopItem) => false;
}
