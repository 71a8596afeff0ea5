/*
 * Holds the rarity containers for one shop category, which form the middle level of the category,
 * rarity and item hierarchy.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
	[CreateAssetMenu(fileName = "NewShopItemCategoryDataContainerSO", menuName = "LanroTra/UI/Shop/NewShopItemCategoryDataContainerSO")]
	public class ShopItemCategoryDataContainerSO : ScriptableObject
	{
		[BoxGroup("Categories"), SerializeField] private ShopItemRarityDataContainerSO[] allItemDataContainers;

		/// <summary>
		/// This exposes the serialized array itself rather than a copy.
		/// </summary>
		public ShopItemRarityDataContainerSO[] AllItemRarityDataContainers => allItemDataContainers;
	}
}
