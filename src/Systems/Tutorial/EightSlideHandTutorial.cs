/*
 * Hand hint that fades in at a fixed anchored start, slides right along X, and then repeats the
 * slide. On the first pass it also turns on a child Animator and fades in the text. Later passes
 * snap the hand back to the start. They leave the Animator and the text as the first pass left
 * them.
 */
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Tutorial
{
    public class EightSlideHandTutorial : BaseHandTutorial
    {
        private Animator _animator;
        /// <summary>
        /// Looks up the child Animator on first use, including the use from SetDefaults, and caches
        /// it.
        /// </summary>
        private Animator animator => _animator ? _animator : _animator = GetComponentInChildren<Animator>();
        protected override void SetDefaults()
        {
            base.SetDefaults();
            // Keeps the child animation off until the first slide ends.
            animator.enabled = false;
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            if (!isFirst && (IsDisappearing || !IsVisible))
            {
                return;
            }
            if (isFirst)
            {
                SetDefaults();
                // Example with Duration 0.5: the hand fades in over 0.5 s and slides from x −499
                // to 538 over 1 s. After that, each loop pass takes 1.5 s.
                handRectTransform.anchoredPosition = new Vector2(-499f, -887f);
            }

            if (isFirst)
            {
                handImage.DOFade(1f, Duration).SetEase(Ease).OnComplete(() =>
                {
                    handRectTransform.DOAnchorPosX(538f, Duration*2f).SetEase(Ease).OnComplete(() =>
                    {
                        if (isFirst)
                        {
                            animator.enabled = true;
                            text.DOFade(1f, Duration).SetEase(Ease);
                        }
                        PlayTutorialAnimation(false);
                    });
                });
            }
            else
            {
                // A zero-length tween snaps the hand back, so the chain can go on from its
                // OnComplete.
                handRectTransform.DOAnchorPos(new Vector2(-499f, -887f), 0f).OnComplete(() =>
                {
                    handImage.DOFade(1f, Duration).SetEase(Ease).OnComplete(() =>
                    {
                        handRectTransform.DOAnchorPosX(538f, Duration*2f).SetEase(Ease).OnComplete(() =>
                        {
                            PlayTutorialAnimation(false);
                        });
                    });
                });
            }
        }
    }
}
