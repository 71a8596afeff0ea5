/*
 * A BaseWindow whose show and hide are half-second CanvasGroup alpha fades driven by DOTween.
 * Alpha is zeroed in Initialize. AppearProgress tweens it from 0 to 1 and DisappearProgress from 1
 * to 0, each starting after the base step finishes and each waiting for its tween to complete
 * before the coroutine ends. The loading-type properties are only stored here.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using LanroTra.Systems.Windows;

namespace LanroTra.Systems.Windows.Loading
{
    public class LoadingWindow : BaseWindow
    {
        public LoadingType CurrentLoadingType { get; set; }
        public LoadingType LastShowingLoadingType { get; private set; }

        public void SetActiveLoadingView(LoadingType loadingType)
        {
            // Any type other than LoadingType.None activates the view; None deactivates it.
            SetActive(loadingType != LoadingType.None);
        }

        public void OnChangeLastShowingLoadingType(LoadingType loadingType)
        {
            LastShowingLoadingType = loadingType;
        }

        public IEnumerator AppearLoading()
        {
            return AppearCoroutine(null, null);
        }

        public IEnumerator DisappearLoading()
        {
            return DisAppearCoroutine(null, null, false);
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Starts fully transparent so the first appear fade begins from an invisible window.
            SetCanvasGroupAlpha(0);
        }

        protected override void OnPreAppear()
        {
            base.OnPreAppear();
        }

        protected override IEnumerator AppearProgress()
        {
            yield return base.AppearProgress();

            bool fading = true;

            DOVirtual.Float(0, 1, 0.5f, alpha =>
            {
                SetCanvasGroupAlpha(alpha);
            }).OnComplete(() => fading = false);

            // Only OnComplete clears the flag, so a caller yielding on AppearLoading resumes after
            // the fade has ended.
            yield return new WaitUntil(() => fading == false);
        }

        protected override void OnPreDisappear()
        {
            base.OnPreDisappear();
        }

        protected override IEnumerator DisappearProgress()
        {
            yield return base.DisappearProgress();

            bool fading = true;

            DOVirtual.Float(1, 0, 0.5f, alpha =>
            {
                SetCanvasGroupAlpha(alpha);
            }).OnComplete(() => fading = false);

            yield return new WaitUntil(() => fading == false);
        }

        private void SetCanvasGroupAlpha(float alpha)
        {
            CanvasGroup.alpha = alpha;
        }
    }
}
