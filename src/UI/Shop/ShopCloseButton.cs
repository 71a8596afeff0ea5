using UnityEngine;

namespace LanroTra.UI.Shop;

/// <summary>
/// Closes the shop through the SkinShopWindow singleton, so that instance must exist.
/// </summary>
public class ShopCloseButton : MonoBehaviour
{
	public void _CloseShop()
	{
		SkinShopWindow.Instance.CloseWindow();
	}
}
