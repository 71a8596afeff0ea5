/*
 * Defines the "iap_payment_failed" analytics event, which holds the Unity IAP Product and the
 * PurchaseFailureReason passed to its factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;
using UnityEngine.Purchasing;

namespace LanroTra.PublisherEvents
{
    public class IAPPaymentFailedEvent : CustomEvent
    {
        public Product product;
        public PurchaseFailureReason failureReason;

        /// <summary>
        /// Stores both values unchanged; a null product is accepted, and failureReason keeps
        /// whatever enum value the caller supplies.
        /// </summary>
        public static IAPPaymentFailedEvent Create(Product product, PurchaseFailureReason failureReason)
        {
            IAPPaymentFailedEvent iap_payment_failed_event = new IAPPaymentFailedEvent();
            iap_payment_failed_event.product = product;
            iap_payment_failed_event.failureReason = failureReason;
            return iap_payment_failed_event;
        }

        /// <summary>
        /// When this constructor is called directly, product stays null and failureReason holds the
        /// enum's default value.
        /// </summary>
        public IAPPaymentFailedEvent()
            : base("iap_payment_failed", EventType.FE)
        {
        }
    }
}
