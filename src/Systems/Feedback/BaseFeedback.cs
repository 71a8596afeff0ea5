using System.Collections;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.Systems.Feedback
{
    /// <summary>
    /// A feedback pop-up: it appears with its look set, stays for its duration and goes.
    /// </summary>
    public abstract class BaseFeedback : BaseWindow
    {
        [SerializeField] private float duration = 1f;
        [SerializeField] protected float textSize = 60f;
        [SerializeField] protected Vector2 localPosition;
        [SerializeField] protected float localRotation;
        [SerializeField] protected float localScale = 1f;

        /// <summary>
        /// The pose the pop-up starts from.
        /// </summary>
        protected Vector2 startingPosition;
        protected Quaternion startRotation;
        protected Vector3 startScale;

        protected override void Initialize()
        {
            base.Initialize();
            SetDefaults();
        }

        protected abstract void SetDefaults();

        protected override IEnumerator AppearProgress()
        {
            CanvasGroup.alpha = 1f;
            yield return new WaitForSeconds(duration);
            Disappear();
        }

        protected override void OnDisappearingComplete()
        {
            base.OnDisappearingComplete();
            CanvasGroup.alpha = 0f;
        }
    }
}
