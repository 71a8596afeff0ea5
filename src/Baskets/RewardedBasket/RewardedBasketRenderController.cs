using System;
using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Events;
using UnityEngine;

namespace LanroTra.Baskets.RewardedBasket
{
    public class RewardedBasketRenderController : MonoBehaviour
    {
        [SerializeField] private Animator lockAnimator;
        [SerializeField] private GameObject particleSpawn;
        /// <summary>
        /// The basket's materials while it is locked behind a rewarded video, and otherwise.
        /// </summary>
        public Material[] rewardedVideoCanvasRenderMaterial;
        public Material[] normalCanvasRenderMaterial;
        /// <summary>
        /// Stored when the rewarded box is clicked and invoked after the ad succeeds.
        /// </summary>
        private Action rewardedVideoSuccessfullCallback;
        /// <summary>
        /// Stored alongside the success callback and invoked when the ad fails or is skipped.
        /// </summary>
        private Action rewardedVideoFailOrSkipCallback;
        private bool isRewardedWatched;

        public void Initialize(bool isRewardedVideoBox) { }

        private void SetInitialAnimationFrames() { }

        public void RewardedVideoBoxClicked(Action rewardedBoxSuccessfulCallback, Action rewardedBoxFailOrSkipCallback) { }

        public void ShowRewardedAd() { }

        private void IsRewardedVideoReady(bool isReady) { }

        /// <summary>
        /// Virtual so subclasses can extend the reaction to a completed rewarded ad.
        /// </summary>
        protected virtual void OnRewardedVideoSucess() { }

        /// <summary>
        /// Runs as a coroutine so the unlock animation can play across frames.
        /// </summary>
        private IEnumerator UnlockCoroutine() 
        {
            yield return null;
        }

        protected virtual void OnRewardedVideoFailOrSkipped() { }
    }
}
