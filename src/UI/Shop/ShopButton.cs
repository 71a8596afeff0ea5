/*
 * Opens the skin shop window from a button, sending the shop-button-tapped event first.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.PublisherEvents;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.UI.Shop;

public class ShopButton : MonoBehaviour
{
	public void OpenShop()
	{
		EventManager.Send(ShopButtonTappedEvent.Create());
		WindowSystem.Instance.Get<SkinShopWindow>().OpenWindow();
	}
}
