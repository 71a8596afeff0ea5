/*
 * Runs the bonus level's play button as a rewarded ad: a tap sends a tap event and requests the
 * ad. Success hides the window and sends the completed and rewarded events, while a failed or
 * skipped ad does nothing.
 */
using LanroTra.Level.Events;
using LanroTra.PublisherEvents;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Rewarded;
using UnityEngine;

namespace LanroTra.BonusLevel
{
    public class PlayButtonRewarded : PlayingCanvasButton
    {
        private bool isGameWinnable;
        protected override void InternalInitiaize()
        {
        }

        protected override void InternalDeinitilize()
        {
        }

        public void OnPlayButton()
        {
            EventManager.Send(BonusLevelRwTappedEvent.Create());
            _ShowRewardedAd();
        }

        protected override void OnRewardedVideoSucess()
        {
            baseWindow.Disappear();
            EventManager.Send(BonusLevelRwCompletedEvent.Create());
            EventManager.Send(BonusRewardedEvent.Create());
        }

        protected override void OnRewardedVideoFailOrSkipped()
        {
        }
    }
}
