/*
 * Carries a level pass percentage in a public field; Create fills the field, sends the event, and
 * then hands the same instance back to the caller.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.UIGrid.Events
{
    public class LevelEndButtonEvent : CustomEvent
    {
        public float levelPassPercentage;

        public static LevelEndButtonEvent Create(float levelPassPercentage)
        {
            var levelEndButtonEvent = new LevelEndButtonEvent()
            {
                levelPassPercentage = levelPassPercentage,
            };
            EventManager.Send(levelEndButtonEvent);
            return levelEndButtonEvent;
        }

    }
}
