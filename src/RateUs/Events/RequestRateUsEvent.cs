using LanroTra.Systems.EventSystem;

namespace LanroTra.RateUs.Events
{
    /// <summary>
    /// Asks for the rate-us prompt.
    /// </summary>
    public class RequestRateUsEvent : CustomEvent
    {
        public static RequestRateUsEvent Create()
        {
            return Create<RequestRateUsEvent>();
        }
    }
}
