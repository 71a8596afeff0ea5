/*
 * Defines an asset, made from the editor's Create menu, that holds an array of rarity data
 * containers and exposes it read-only. The getter returns the array itself, so callers share its
 * elements.
 */
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.UI.Shop
{
	[CreateAssetMenu(fileName = "RewardedItemContainer", menuName = "New Rewarded Shop Item Container")]
	public class RewardedShopItemDataContainer : ScriptableObject
	{
		public ShopItemRarityDataContainerSO[] RewardedShopItemDataContainter
		{
			get
			{
				return this._rewardedShopItemDataContainer;
			}
		}

		[SerializeField]
		private ShopItemRarityDataContainerSO[] _rewardedShopItemDataContainer;
	}
}
