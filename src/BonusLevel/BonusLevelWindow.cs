using LanroTra.PublisherEvents;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.BonusLevel
{
    /// <summary>
    /// Bonus level popup: its buttons start as it appears.
    /// </summary>
    public class BonusLevelWindow : BaseWindow
    {
        protected override void OnPreAppear()
        {
            base.OnPreAppear();
            // The buttons start with the offer, so the No button's delay runs from here.
            GetComponentInChildren<BonusLevelButton>(true).gameObject.SetActive(true);
            CanvasGroup.alpha = 1f;
            EventManager.Send(BonusLevelRwOfferedEvent.Create());
        }

        protected override void OnAppearingComplete()
        {
            base.OnAppearingComplete();
        }

        protected override void OnDisappearingComplete()
        {
            base.OnDisappearingComplete();
            CanvasGroup.alpha = 0f;
            GetComponentInChildren<BonusLevelButton>(true).gameObject.SetActive(false);
        }
    }
}
