/*
 * Defines the analytics event "grocery_shop_popup_nextlevel_tapped", which has no payload and
 * passes only that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class GroceryShopPopupNextLevelTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GroceryShopPopupNextLevelTappedEvent Create()
        {
            return new GroceryShopPopupNextLevelTappedEvent();
        }

        public GroceryShopPopupNextLevelTappedEvent()
            : base("grocery_shop_popup_nextlevel_tapped", EventType.FE)
        {
        }
    }
}
