/*
 * Drives a UI finger cursor through the BaseCursor overrides. Awake caches its RectTransform and
 * resting scale. SetPosition moves it on screen, and SetState switches it between that resting
 * scale and a 1.3× enlarged one, depending on whether a touch is held.
 */
using LanroTra.UI.Cursors.Base;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Cursors.Finger
{
    public class FingerCursor : BaseCursor
    {
        private RectTransform rectTransform;
        private Image image;
        private Vector3 defaultScale;
        private bool isTouchDown;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            image = GetComponent<Image>();
            // This is read once before any scaling happens, so both SetState sizes come from this
            // value and never compound.
            defaultScale = rectTransform.localScale;
        }

        /// <summary>
        /// The cursor starts hidden, at rest.
        /// </summary>
        public override void Initialize()
        {
            SetState(false);
            SetActivation(false);
        }

        public override void DeInitialize()
        {
            SetActivation(false);
        }

        public override void SetPosition(Vector3 position)
        {
            // Flattens depth so the cursor stays in the canvas plane whatever z the caller passes.
            position.z = 0f;
            rectTransform.position = position;
        }

        public override void SetState(bool isTouchDown)
        {
            if (this.isTouchDown == isTouchDown)
            {
                return;
            }
            this.isTouchDown = isTouchDown;

            transform.localScale = isTouchDown ? defaultScale : defaultScale * 1.3f;
        }

        public override void SetActivation(bool activate)
        {
            gameObject.SetActive(activate);
        }
    }
}
