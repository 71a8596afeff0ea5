/*
 * Defines the analytics event "claim_5x_rw_completed", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class Claim5xRwCompletedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static Claim5xRwCompletedEvent Create()
        {
            return new Claim5xRwCompletedEvent();
        }

        public Claim5xRwCompletedEvent()
            : base("claim_5x_rw_completed", EventType.FE)
        {
        }
    }
}
