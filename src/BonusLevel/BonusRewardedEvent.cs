using LanroTra.Systems.EventSystem;

namespace LanroTra.BonusLevel
{
    /// <summary>
    /// Event with no payload signalling the bonus reward.
    /// </summary>
    public class BonusRewardedEvent : CustomEvent
    {
        public static BonusRewardedEvent Create()
        {
            BonusRewardedEvent item = Create<BonusRewardedEvent>();
            return item;
        }
    }
}
