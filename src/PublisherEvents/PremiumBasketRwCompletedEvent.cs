/*
 * Defines the analytics event "premium_basket_rw_completed", which has no payload and passes only
 * that name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class PremiumBasketRwCompletedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static PremiumBasketRwCompletedEvent Create()
        {
            return new PremiumBasketRwCompletedEvent();
        }

        public PremiumBasketRwCompletedEvent()
            : base("premium_basket_rw_completed", EventType.FE)
        {
        }
    }
}
