using LanroTra.Systems.EventSystem;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.Chest.Events
{
    /// <summary>
    /// Pooled event carrying the shop item data for the chest tab.
    /// </summary>
    public class ChestItemShopTabEvent : CustomEvent
    {
        public ShopItemDataSO ShopItemDataSo { get; private set; }

        public static ChestItemShopTabEvent Create(ShopItemDataSO shopItemDataSo)
        {
            // Pooled instance; Initialize runs before the payload is assigned so no earlier value
            // leaks through.
            ChestItemShopTabEvent item = GenericPool<ChestItemShopTabEvent>.Allocate();
            item.Initialize();
            item.ShopItemDataSo = shopItemDataSo;
            return item;
        }
    }
}
