/*
 * Hand hint that swings a tilted hand from −45 to +45 degrees while its text slides from leftTo to
 * rightTo and fades in. Each pass repeats from the reset pose.
 */
using UnityEngine;
using DG.Tweening;
using LanroTra.Systems.Input;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    public class SwipeHandTutorial :  BaseHandTutorial
    {
        /// <summary>
        /// Anchored positions the text slides between; leftTo is the start position set in
        /// SetDefaults.
        /// </summary>
        [SerializeField] private Vector2 rightTo;
        [SerializeField] private Vector2 leftTo;

        protected override void SetDefaults()
        {
            base.SetDefaults();
            text.rectTransform.anchoredPosition = leftTo;
            handRectTransform.anchoredPosition = Vector2.zero;
            handRectTransform.eulerAngles = new Vector3(0f,0f,-45f);
        }

        protected override void OnPreAppear()
        {
            base.OnPreAppear();
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            if (!isFirst && (IsDisappearing || !IsVisible))
            {
                return;
            }
            SetDefaults();
            // The first pass fades the hand in over Duration; later passes take 0.4 s. With
            // Duration 0.5 the sequence lasts 3 s, set by the 6×Duration rotation. Then the next
            // pass resets and repeats.
            handImage.DOColor(new Color(1f,1f,1f,1f), isFirst ? Duration : 0.4f).SetEase(Ease).OnComplete(() =>
            {
                _ = DOTween.Sequence()
                    .Append(text.rectTransform.DOAnchorPos(rightTo, Duration*3f)).SetEase(Ease)
                    .Join(handRectTransform.DORotate(new Vector3(0f,0f,45f), Duration*6f)).SetEase(Ease)
                    .Join(text.DOFade(1f, Duration).SetEase(Ease))
                    .OnComplete(() =>
                    {
                        PlayTutorialAnimation(false);
                    });
            });
        }
    }
}
