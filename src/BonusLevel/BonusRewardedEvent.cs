using LanroTra.Systems.EventSystem;

namespace LanroTra.BonusLevel
{
    /// <summary>
    /// Pooled event with no payload signalling the bonus reward.
    /// </summary>
    public class BonusRewardedEvent : CustomEvent
    {
        public static BonusRewardedEvent Create()
        {
            // Initialize resets the reused pooled instance.
            BonusRewardedEvent item = GenericPool<BonusRewardedEvent>.Allocate();
            item.Initialize();
            return item;
        }
    }
}
