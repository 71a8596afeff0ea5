/*
 * Controls the locked state of a basket that opens after a rewarded video. Initialize shows the
 * lock animator only for rewarded baskets. A click stores a success callback and a failure
 * callback, then requests an ad through an event. On success, the basket is marked as watched, the
 * lock is hidden, the particle and opened events are sent, and the success callback runs one frame
 * later. On failure, only the failure callback runs.
 */
using LanroTra.PublisherEvents;
using System;
using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.UI.Events;
using LanroTra.Utility.HelperClasses;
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
        /// Both callbacks are stored per click. A later click replaces the pair, so only the most
        /// recent callbacks are ever called.
        /// </summary>
        private Action rewardedVideoSuccessfullCallback;
        private Action rewardedVideoFailOrSkipCallback;
        private bool isRewardedWatched;

        /// <summary>
        /// A rewarded basket shows its lock until its ad is watched.
        /// </summary>
        public void Initialize(bool isRewardedVideoBox)
        {
            // Initialize(true) leaves isRewardedWatched false, so the lock stays visible.
            // Initialize(false) hides the lock at once.
            isRewardedWatched = !isRewardedVideoBox;
            SetInitialAnimationFrames();
        }

        private void SetInitialAnimationFrames()
        {
            lockAnimator.gameObject.SetActive(!isRewardedWatched);
        }

        /// <summary>
        /// Keeps the callbacks and asks for the ad; the callbacks follow its end.
        /// </summary>
        public void RewardedVideoBoxClicked(Action rewardedBoxSuccessfulCallback, Action rewardedBoxFailOrSkipCallback)
        {
            rewardedVideoSuccessfullCallback = rewardedBoxSuccessfulCallback;
            rewardedVideoFailOrSkipCallback = rewardedBoxFailOrSkipCallback;
            // The tap event is sent before the ad request.
            EventManager.Send(PremiumBasketRwTappedEvent.Create());
            ShowRewardedAd();
        }

        public void ShowRewardedAd()
        {
            // The first callback leads to success. The second and third both end in
            // OnRewardedVideoFailOrSkipped, one directly and one through
            // IsRewardedVideoReady(false).
            EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, () => IsRewardedVideoReady(true),
                OnRewardedVideoFailOrSkipped, () => IsRewardedVideoReady(false)));
        }

        /// <summary>
        /// Sends true to the success path and false to the fail-or-skip path.
        /// </summary>
        private void IsRewardedVideoReady(bool isReady)
        {
            if (isReady) OnRewardedVideoSucess();
            else OnRewardedVideoFailOrSkipped();
        }

        protected virtual void OnRewardedVideoSucess()
        {
            // This flag is set before the coroutine starts, so the SetInitialAnimationFrames call
            // inside the coroutine hides the lock.
            isRewardedWatched = true;
            EventManager.Send(PremiumBasketRwCompletedEvent.Create());
            StartCoroutine(UnlockCoroutine());
        }

        private IEnumerator UnlockCoroutine() 
        {
            SetInitialAnimationFrames();
            EventManager.Send(RewardedBasketParticleEvent.Create(new TransformData(particleSpawn.transform)));
            EventManager.Send(RewardedVideoBasketOpenedEvent.Create());
            // The lock change and both events happen in the same frame, and the success callback
            // waits one more frame.
            yield return null;
            rewardedVideoSuccessfullCallback?.Invoke();
        }

        protected virtual void OnRewardedVideoFailOrSkipped()
        {
            // ShowRewardedAd is public, so it can run without a click having stored callbacks. In
            // that case the null check makes the failure path do nothing.
            rewardedVideoFailOrSkipCallback?.Invoke();
        }
    }
}
