/*
 * Defines the "grocery_shop_offered" analytics event, which carries an item id and an offer type
 * in public fields that its factory fills.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class GroceryShopOfferedEvent : CustomEvent
    {
        public string itemId;
        public string offerType;

        /// <summary>
        /// Copies both arguments as given, with no checks, so null or empty strings pass through
        /// unchanged.
        /// </summary>
        public static GroceryShopOfferedEvent Create(string itemId, string offerType)
        {
            GroceryShopOfferedEvent grocery_shop_offered_event = new GroceryShopOfferedEvent();
            grocery_shop_offered_event.itemId = itemId;
            grocery_shop_offered_event.offerType = offerType;
            return grocery_shop_offered_event;
        }

        /// <summary>
        /// When this constructor is called directly, both string fields stay null until they are
        /// assigned.
        /// </summary>
        public GroceryShopOfferedEvent()
            : base("grocery_shop_offered", EventType.FE)
        {
        }
    }
}
