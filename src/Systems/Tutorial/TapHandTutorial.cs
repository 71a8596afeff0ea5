/*
 * Hand hint that fades in together with a tap marker. The hand then rotates and moves from its
 * rest point toward the upper left while the text fades in. At the end of each pass the tap marker
 * fades out and grows, and the next pass resets the pose.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    public class TapHandTutorial : BaseHandTutorial
    {
        [SerializeField] private RectTransform tapRectTransform;
        [SerializeField] private Image tapImage;
        protected override void SetDefaults()
        {
            base.SetDefaults();
            tapRectTransform.localScale = new Vector3(1f,1f,1f);
            tapImage.color = new Color(1f, 1f, 1f, 0f);
            handRectTransform.anchoredPosition = new Vector2(-38f,-825f);
            handRectTransform.eulerAngles = Vector3.zero;
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            if (!isFirst && (IsDisappearing || !IsVisible))
            {
                return;
            }
            SetDefaults();
            // The tap marker fades in over 0.2 s after a Duration/5 delay, apart from the hand
            // fade.
            tapImage.DOFade(1f, 0.2f).SetEase(Ease).SetDelay(Duration/5);
            handImage.DOFade(1f, isFirst ? Duration : 0.4f).SetEase(Ease).OnComplete(() =>
            {
                tapRectTransform.DOScale(new Vector3(0.65f, 0.65f, 0.65f), Duration/5f);
                  // With Duration 0.5 the hand moves to (−270, −650) in 0.5 s and rotates to −20
                  // degrees in 1 s, so the sequence ends after 1 s.
                  _ = DOTween.Sequence()
                    .Append(handRectTransform.DORotate(new Vector3(0f, 0f, -20f), Duration*2))
                    .Join(handRectTransform.DOAnchorPos(new Vector2(-270f, -650f), Duration))
                    .SetEase(Ease)
                    .Join(text.DOFade(1f, Duration).SetEase(Ease))
                    .OnComplete(() =>
                    {
                        // This fade-and-grow sequence runs without being waited on; the next pass
                        // starts at once.
                        _ = DOTween.Sequence()
                            .Append(tapImage.DOFade(0f, 0.2f))
                            .Insert(0, tapRectTransform.DOScale(new Vector3(1.35f, 1.35f, 1.35f), Duration/2f))
                            .SetEase(Ease);

                        PlayTutorialAnimation(false);
                    });
            });
        }
    }
}
