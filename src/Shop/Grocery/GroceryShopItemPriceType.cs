/*
 * Price tiers for shop items. Cheap is 0 and is the default.
 */
using UnityEngine;

namespace LanroTra.Shop.Grocery
{
    public enum GroceryShopItemPriceType
    {
        Cheap,
        Expensive,
        Rewarded
    }
}
