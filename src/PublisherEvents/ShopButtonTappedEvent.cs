/*
 * Defines the analytics event "shop_button_tapped", which has no payload and passes only that name
 * and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class ShopButtonTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static ShopButtonTappedEvent Create()
        {
            return new ShopButtonTappedEvent();
        }

        public ShopButtonTappedEvent()
            : base("shop_button_tapped", EventType.FE)
        {
        }
    }
}
