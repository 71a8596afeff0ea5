/*
 * Defines the "iap_item_tapped" analytics event, which carries the tapped item's name and a sender
 * string, both filled by the factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class IAPItemTappedEvent : CustomEvent
    {
        public string item_name;
        public string sender;

        /// <summary>
        /// Assigns both strings verbatim and does not check for null or empty values.
        /// </summary>
        public static IAPItemTappedEvent Create(string item_name, string sender)
        {
            IAPItemTappedEvent iap_item_tapped_event = new IAPItemTappedEvent();
            iap_item_tapped_event.item_name = item_name;
            iap_item_tapped_event.sender = sender;
            return iap_item_tapped_event;
        }

        /// <summary>
        /// When this constructor is called directly, item_name and sender stay null.
        /// </summary>
        public IAPItemTappedEvent()
            : base("iap_item_tapped", EventType.FE)
        {
        }
    }
}
