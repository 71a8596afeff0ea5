/*
 * Defines the "rewarded_shop" analytics event, which carries an item id and a shop item type as
 * read-only-from-outside properties.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class RewardedShopEvent : CustomEvent
    {
        /// <summary>
        /// The setters are private, so outside this class only Create can fill these properties;
        /// code using the public constructor sees null.
        /// </summary>
        public string ItemID { get; private set; }
        public string ShopItemType { get; private set; }

        /// <summary>
        /// Assigns both strings verbatim, with no null or empty checks.
        /// </summary>
        public static RewardedShopEvent Create(string itemId, string shopItemType)
        {
           RewardedShopEvent rewarded_shop_event = new RewardedShopEvent();
           rewarded_shop_event.ItemID = itemId;
           rewarded_shop_event.ShopItemType = shopItemType;
           return rewarded_shop_event;
        }

        public RewardedShopEvent()
            : base("rewarded_shop", EventType.FE)
        {
        }
    }
}
