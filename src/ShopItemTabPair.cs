/*
 * Pairs a ShopItem with a ShopTabs value.
 */
using LanroTra.UI.Shop;

public class ShopItemTabPair
{
	public ShopTabs Tab;
	public ShopItem Item;
}
