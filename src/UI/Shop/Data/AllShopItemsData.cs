/*
 * Holds a serialized list of shop item data that can be looked up by item ID.
 */
using System.Collections.Generic;
using LanroTra.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
	[CreateAssetMenu(fileName = "NewAllShopItemsData", menuName = "LanroTra/UI/Shop/NewAllShopItemsData",order = 1)]
	public class AllShopItemsData : ScriptableObject
	{
		[BoxGroup("Shop Items"), SerializeField] private List<ShopItemDataSO> shopItemDatas;

		public ShopItemDataSO GetData(string itemID)
		{
			// This returns the first item whose ItemID matches, or null if none does.
			return shopItemDatas.Find(x => x.ItemID == itemID);
		}

		public List<ShopItemDataSO> GetDataList()
		{
			// The returned list is the asset's own list, so any changes a caller makes also change
			// it.
			return shopItemDatas;
		}
	}
}
