/*
 * Defines the analytics event "premium_basket_rw_tapped", which has no payload and passes only
 * that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class PremiumBasketRwTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static PremiumBasketRwTappedEvent Create()
        {
            return new PremiumBasketRwTappedEvent();
        }

        public PremiumBasketRwTappedEvent()
            : base("premium_basket_rw_tapped", EventType.FE)
        {
        }
    }
}
