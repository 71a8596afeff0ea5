using UnityEngine;

namespace LanroTra.Shop.Grocery
{
    public enum GroceryShopStatus
    {
        /// <summary>
        /// Default is 0, so an unset status means Default rather than Shown or Bought.
        /// </summary>
        Default,
        Shown,
        Bought,
    }
}
