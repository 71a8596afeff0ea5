/*
 * An event with no data that the render controller sends when a rewarded basket unlocks.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Baskets.RewardedBasket
{
    public class RewardedVideoBasketOpenedEvent : CustomEvent
    {
        public static RewardedVideoBasketOpenedEvent Create() => Create<RewardedVideoBasketOpenedEvent>();
    }
}
