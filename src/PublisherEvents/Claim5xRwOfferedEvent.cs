/*
 * Defines the analytics event "claim_5x_rw_offered", which has no payload and passes only that
 * name and EventType.FE to its CustomEvent base.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class Claim5xRwOfferedEvent : CustomEvent
    {
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static Claim5xRwOfferedEvent Create()
        {
            return new Claim5xRwOfferedEvent();
        }

        public Claim5xRwOfferedEvent()
            : base("claim_5x_rw_offered", EventType.FE)
        {
        }
    }
}
