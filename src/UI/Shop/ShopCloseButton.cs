/*
 * Closes the skin shop window, found through the window system.
 */
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.UI.Shop;

public class ShopCloseButton : MonoBehaviour
{
	public void _CloseShop()
	{
		WindowSystem.Instance.Get<SkinShopWindow>().CloseWindow();
	}
}
