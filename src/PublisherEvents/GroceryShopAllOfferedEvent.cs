/*
 * Defines the analytics event "grocery_shop_all_offered", which has no payload and passes only
 * that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class GroceryShopAllOfferedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GroceryShopAllOfferedEvent Create()
        {
            return new GroceryShopAllOfferedEvent();
        }

        public GroceryShopAllOfferedEvent()
            : base("grocery_shop_all_offered", EventType.FE)
        {
        }
    }
}
