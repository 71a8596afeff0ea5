using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
	/// <summary>
	/// Top level of the skin shop data, listing every category container.
	/// </summary>
	[CreateAssetMenu(fileName = "NewSkinShopDataContainerSO", menuName = "LanroTra/UI/Shop/NewSkinShopDataContainerSO")]
	public class SkinShopDataContainerSO : ScriptableObject
	{
		[BoxGroup("Categories"), SerializeField] private ShopItemCategoryDataContainerSO[] allCategoryDatas;

		/// <summary>
		/// Exposes the serialized array directly, with no copy.
		/// </summary>
		public ShopItemCategoryDataContainerSO[] AllCategoryDatas => allCategoryDatas;
	}
}
