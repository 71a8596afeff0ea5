using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.KeyBubble.Events
{
    /// <summary>
    /// Sent when the key bubble's rewarded ad has been watched, with the keys it gives.
    /// </summary>
    public class KeyBubbleRewardedAdCompletedEvent : CustomEvent
    {
        public int Amount { get; private set; }

        public static KeyBubbleRewardedAdCompletedEvent Create(int amount)
        {
            KeyBubbleRewardedAdCompletedEvent evt = Create<KeyBubbleRewardedAdCompletedEvent>();
            evt.Amount = amount;
            return evt;
        }
    }
}
