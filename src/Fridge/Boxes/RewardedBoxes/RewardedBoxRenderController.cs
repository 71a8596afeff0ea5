/*
 * Drives a box's lock and chain visuals and its rewarded video flow. Initialize picks which chain
 * objects show and freezes the chain animator on its first frame. ShowRewardedAd requests a
 * rewarded video. Every outcome passes through IsRewardedVideoReady into the virtual success or
 * fail-or-skip hooks.
 */
using System;
using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.Advertising;
using UnityEngine;

namespace LanroTra.Fridge.Boxes.RewardedBoxes
{
    public class RewardedBoxRenderController : MonoBehaviour
    {
        [SerializeField] private Animator lockAnimator;
        [SerializeField] private Animator chainAnimator;
        [SerializeField] private Animator otherChainAnimator;

        private Action rewardedVideoSuccessfullCallback;
        private Action rewardedVideoFailOrSkipCallback;

        private bool isRewardedWatched;

        public void Initialize(bool isRewardedVideoBox)
        {
            // Rewarded-video boxes show the lock and the chain; other boxes show only the other
            // chain.
            lockAnimator.gameObject.SetActive(isRewardedVideoBox);
            chainAnimator.gameObject.SetActive(isRewardedVideoBox);
            otherChainAnimator.gameObject.SetActive(!isRewardedVideoBox);
            SetInitialAnimationFrames();
        }

        private void SetInitialAnimationFrames()
        {
            // Update(0) applies the pose at normalized time 0 right away, so disabling the
            // animator holds the chain on the first frame of Chain_1.
            chainAnimator.Play("Chain_1", 0, 0);
            chainAnimator.Update(0f);
            chainAnimator.enabled = false;
        }


        public void RewardedVideoBoxClicked(Action rewardedBoxSuccessfulCallback,
            Action rewardedBoxFailOrSkipCallback)
        {
            // Both callbacks are only stored here.
            rewardedVideoSuccessfullCallback = rewardedBoxSuccessfulCallback;
            rewardedVideoFailOrSkipCallback = rewardedBoxFailOrSkipCallback;
        }

        public void ShowRewardedAd()
        {
            // When no ad is ready, the fail-or-skip path runs at once and no event is sent.
            if (MaxSdk.IsRewardedAdReady("YOUR_REWARDED_AD_UNIT_ID"))
            {
                // Success is reported only once the ad has been shown and the player finishes
                // watching it.
                EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, () => IsRewardedVideoReady(true),
                    OnRewardedVideoFailOrSkipped, () => IsRewardedVideoReady(false)));
            }
            else
            {
                IsRewardedVideoReady(false);
            }
        }

        private void IsRewardedVideoReady(bool isReady)
        {
            if (!isReady)
            {
                OnRewardedVideoFailOrSkipped();
            }
            else
            {
                OnRewardedVideoSucess();
            }
        }

        protected virtual void OnRewardedVideoSucess()
        {
            // Set before the coroutine starts, so the flag stays true even if the coroutine is
            // stopped.
            isRewardedWatched = true;
            StartCoroutine(UnlockCoroutine());
        }

        private IEnumerator UnlockCoroutine()
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        protected virtual void OnRewardedVideoFailOrSkipped()
        {
        }
    }
}
