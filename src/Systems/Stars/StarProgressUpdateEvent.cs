/*
 * Event that carries a star progress value and a star count; Create sets both in one call, and the
 * values cannot be changed from outside the class afterwards.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Stars
{
    public class StarProgressUpdateEvent : CustomEvent
    {
        public float CurrentProgress { get; private set; }
        public int StarCount { get; private set; }

        public static StarProgressUpdateEvent Create(float currentProgress, int starCount)
        {
            return new StarProgressUpdateEvent
            {
                CurrentProgress = currentProgress,
                StarCount = starCount
            };
        }
    }
}
