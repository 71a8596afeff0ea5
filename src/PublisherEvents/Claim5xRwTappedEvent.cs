/*
 * Defines the analytics event "claim_5x_rw_tapped", which has no payload and passes only that name
 * and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class Claim5xRwTappedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static Claim5xRwTappedEvent Create()
        {
            return new Claim5xRwTappedEvent();
        }

        public Claim5xRwTappedEvent()
            : base("claim_5x_rw_tapped", EventType.FE)
        {
        }
    }
}
