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
        /// <summary>
        /// Not offered on the level yet; an item with no saved status is Locked.
        /// </summary>
        Locked,
        /// <summary>
        /// Offered before and free to be shown again.
        /// </summary>
        Unlocked,
    }
}
