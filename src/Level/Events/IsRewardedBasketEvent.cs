/*
 * Event carrying one flag, set through Create, that tells listeners whether the loaded level got a
 * rewarded basket.
 */
using LanroTra.Baskets;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Level.Events
{
    public class IsRewardedBasketEvent : CustomEvent
    {
        public bool IsRewardedBasket { get; private set; }

        public static IsRewardedBasketEvent Create(bool isRewarded)
        {
            return new IsRewardedBasketEvent
            {
                IsRewardedBasket = isRewarded
            };
        }
    }
}
