using LanroTra.Systems.EventSystem;

namespace LanroTra.RateUs.Events
{
    /// <summary>
    /// Taken from the event bus under the RequestRateUs reason rather than constructed directly.
    /// </summary>
    public class RequestRateUsEvent : CustomEvent
    {
        public static RequestRateUsEvent Create()
        {
            return Game.EventBus().Get<RequestRateUsEvent>(Reasons.RequestRateUs);
        }
    }
}
