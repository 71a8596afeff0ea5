using LanroTra.Systems.EventSystem;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Event carrying the shop item data for the chest tab.
    /// </summary>
    public class ChestItemShopTabEvent : CustomEvent
    {
        public ShopItemDataSO ShopItemDataSo { get; private set; }

        public static ChestItemShopTabEvent Create(ShopItemDataSO shopItemDataSo)
        {
            ChestItemShopTabEvent item = Create<ChestItemShopTabEvent>();
            item.ShopItemDataSo = shopItemDataSo;
            return item;
        }
    }
}
