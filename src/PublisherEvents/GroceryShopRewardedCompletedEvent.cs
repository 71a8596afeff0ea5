/*
 * Defines the "grocery_shop_rewarded_completed" analytics event, which carries one string
 * identifying a grocery shop and is set through the factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class GroceryShopRewardedCompletedEvent : CustomEvent
    {
        public string groceryShopId;

        /// <summary>
        /// Stores the id exactly as passed; no validation is done, so null is kept.
        /// </summary>
        public static GroceryShopRewardedCompletedEvent Create(string groceryShopId)
        {
            var grocery_shop_rewarded_completed_event = new GroceryShopRewardedCompletedEvent();
            grocery_shop_rewarded_completed_event.groceryShopId = groceryShopId;
            return grocery_shop_rewarded_completed_event;
        }

        /// <summary>
        /// When this constructor is called directly, groceryShopId stays null.
        /// </summary>
        public GroceryShopRewardedCompletedEvent()
            : base("grocery_shop_rewarded_completed", EventType.FE)
        {
        }
    }
}
