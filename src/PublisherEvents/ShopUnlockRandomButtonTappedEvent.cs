/*
 * Defines the analytics event "shop_unlock_random_button_tapped", which has no payload and passes
 * only that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class ShopUnlockRandomButtonTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static ShopUnlockRandomButtonTappedEvent Create()
        {
            return new ShopUnlockRandomButtonTappedEvent();
        }

        public ShopUnlockRandomButtonTappedEvent()
            : base("shop_unlock_random_button_tapped", EventType.FE)
        {
        }
    }
}
