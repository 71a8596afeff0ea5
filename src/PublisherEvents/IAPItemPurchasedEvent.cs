/*
 * Defines the "iap_item_purchased" analytics event, which wraps the Unity IAP PurchaseEventArgs
 * passed to its factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;
using UnityEngine.Purchasing;

namespace LanroTra.PublisherEvents
{
    public class IAPItemPurchasedEvent : CustomEvent
    {
        public PurchaseEventArgs purchaseEventArgs;

        /// <summary>
        /// Keeps the argument object in the public field without inspecting it, so null is stored
        /// as null.
        /// </summary>
        public static IAPItemPurchasedEvent Create(PurchaseEventArgs purchaseEventArgs)
        {
            IAPItemPurchasedEvent iap_item_purchased_event = new IAPItemPurchasedEvent();
            iap_item_purchased_event.purchaseEventArgs = purchaseEventArgs;
            return iap_item_purchased_event;
        }

        /// <summary>
        /// When this constructor is called directly, purchaseEventArgs stays null until it is
        /// assigned.
        /// </summary>
        public IAPItemPurchasedEvent()
            : base("iap_item_purchased", EventType.FE)
        {
        }
    }
}
