/*
 * Event carrying a tutorial state number: Create builds it and sets the number, and the private
 * setter keeps it fixed afterwards.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.Tutorial
{
    public class TutorialStateEnded : CustomEvent
    {
        public int TutorialState { get; private set; }

        public static TutorialStateEnded Create(int tutorialState)
        {
            TutorialStateEnded tutorialStateEnded = new TutorialStateEnded();
            tutorialStateEnded.TutorialState = tutorialState;
            return tutorialStateEnded;
        }
    }
}
