/*
 * Defines the analytics event "claim_5x_rw_rejected", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class Claim5xRwRejectedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static Claim5xRwRejectedEvent Create()
        {
            return new Claim5xRwRejectedEvent();
        }

        public Claim5xRwRejectedEvent()
            : base("claim_5x_rw_rejected", EventType.FE)
        {
        }
    }
}
