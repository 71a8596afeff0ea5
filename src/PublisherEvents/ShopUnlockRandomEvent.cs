/*
 * Defines the "shop_unlock_random" analytics event, which carries an item id and an item type in
 * public fields set by its factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class ShopUnlockRandomEvent : CustomEvent
    {
        public string ItemID;
        public string ItemType;

        /// <summary>
        /// Copies both arguments unchanged; null or empty strings are stored as given.
        /// </summary>
        public static ShopUnlockRandomEvent Create(string itemID, string itemType)
        {
            var shop_unlock_random_event = new ShopUnlockRandomEvent();
            shop_unlock_random_event.ItemID = itemID;
            shop_unlock_random_event.ItemType = itemType;
            return shop_unlock_random_event;
        }

        /// <summary>
        /// When this constructor is called directly, ItemID and ItemType stay null until they are
        /// assigned.
        /// </summary>
        public ShopUnlockRandomEvent()
            : base("shop_unlock_random", EventType.FE)
        {
        }
    }
}
