/*
 * Defines the analytics event "grocery_shop_all_unlocked", which has no payload and passes only
 * that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class GroceryShopAllUnlockedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GroceryShopAllUnlockedEvent Create()
        {
            return new GroceryShopAllUnlockedEvent();
        }

        public GroceryShopAllUnlockedEvent()
            : base("grocery_shop_all_unlocked", EventType.FE)
        {
        }
    }
}
