/*
 * An event carrying the transform where a rewarded basket's particle effect should appear. The
 * render controller sends it on unlock, and the FX pool controller spawns the effect from it.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Utility.HelperClasses;
namespace LanroTra.Baskets.RewardedBasket
{
    public class RewardedBasketParticleEvent : CustomEvent
    {
        public TransformData TransformData { get; private set; }
        public static RewardedBasketParticleEvent Create(TransformData transformData)
        {
            RewardedBasketParticleEvent evt = Create<RewardedBasketParticleEvent>();
            evt.TransformData = transformData;
            return evt;
        }
    }
}
