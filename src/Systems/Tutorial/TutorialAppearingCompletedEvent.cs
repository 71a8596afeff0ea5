/*
 * Event with no data, sent when a hand hint has finished appearing and has started its loop.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Tutorial
{
    public class TutorialAppearingCompletedEvent : CustomEvent
    {
        public static TutorialAppearingCompletedEvent Create()
        {
            return new TutorialAppearingCompletedEvent();
        }
    }
}
