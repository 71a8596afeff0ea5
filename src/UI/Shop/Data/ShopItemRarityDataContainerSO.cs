/*
 * Holds the item data for one rarity, which is the lowest level of the shop data hierarchy.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
	[CreateAssetMenu(fileName = "NewShopItemRarityDataContainerSO", menuName = "LanroTra/UI/Shop/NewShopItemRarityDataContainerSO")]
	public class ShopItemRarityDataContainerSO : ScriptableObject
	{
		[SerializeField] private ShopItemDataSO[] shopItemDatas;

		public ShopItemDataSO[] ShopItemDatas => shopItemDatas;
	}
}
