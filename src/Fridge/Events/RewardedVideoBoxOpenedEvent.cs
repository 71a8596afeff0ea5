/*
 * Carries no data; BoxConroller sends it when a box that allows rewarded video finishes opening
 * with the package active.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
    public class RewardedVideoBoxOpenedEvent : CustomEvent
    {
        public static RewardedVideoBoxOpenedEvent Create()
        {
            var evt = Create<RewardedVideoBoxOpenedEvent>();

            return evt;
        }
    }
}
