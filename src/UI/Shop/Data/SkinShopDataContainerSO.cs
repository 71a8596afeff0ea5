/*
 * Collects the skin shop's category containers together with its random-unlock price and particle
 * object. GetShopData flattens the category, rarity and item levels into a single list.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
	[CreateAssetMenu(fileName = "NewSkinShopDataContainerSO", menuName = "LanroTra/UI/Shop/NewSkinShopDataContainerSO")]
	public class SkinShopDataContainerSO : ScriptableObject
	{
		[BoxGroup("Categories"), SerializeField] private ShopItemCategoryDataContainerSO[] allCategoryDatas;

		public ShopItemCategoryDataContainerSO[] AllCategoryDatas => allCategoryDatas;

		/// <summary>
		/// The coins the random unlock costs.
		/// </summary>
		[SerializeField] private int skinPriceWithGem;
		[SerializeField] private GameObject openRandomItemParticle;

		public int SkinPriceWithGem => skinPriceWithGem;
		public GameObject OpenRandomItemParticle => openRandomItemParticle;

		/// <summary>
		/// Every item of every category and rarity, in order.
		/// </summary>
		public List<ShopItemDataSO> GetShopData()
		{
			// The result is a new list built on each call. For example, 2 categories with 2
			// rarities each and 3 items per rarity give 12 entries, ordered by category and then
			// by rarity.
			return allCategoryDatas.SelectMany(category => category.AllItemRarityDataContainers)
				.SelectMany(rarity => rarity.ShopItemDatas).ToList();
		}
	}
}
