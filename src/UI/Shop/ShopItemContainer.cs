using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.UI.Shop;

/// <summary>
/// Holds one page of shop items; Items stays null unless the list is assigned elsewhere.
/// </summary>
public class ShopItemContainer : MonoBehaviour
{
	private List<ShopItem> _itemList;

	public List<ShopItem> Items => _itemList;
}
