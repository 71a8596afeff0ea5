/*
 * Opens the skin shop window through the window system, sending no event.
 */
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.UI.Shop;

public class SkinShopButton : MonoBehaviour
{
    public void Open()
    {
        WindowSystem.Instance.Get<SkinShopWindow>().OpenWindow();
    }
}
