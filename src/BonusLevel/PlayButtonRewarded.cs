using LanroTra.Level.Events;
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

        /// <summary>
        /// Routes the tap into the base class's rewarded-video flow; the success and fail/skip
        /// overrides below leave the outcome to that flow.
        /// </summary>
        public void OnPlayButton()
        {
            OnRewardedButtonClicked();
        }

        protected override void OnRewardedVideoSucess()
        {
        }

        protected override void OnRewardedVideoFailOrSkipped()
        {
        }
    }
}
