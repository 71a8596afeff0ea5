/*
 * Defines the analytics event "rewarded_shop_money", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class RewardedShopMoneyEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static RewardedShopMoneyEvent Create()
        {
            return new RewardedShopMoneyEvent();
        }

        public RewardedShopMoneyEvent()
            :base("rewarded_shop_money", EventType.FE)
        {
        }
    }
}
