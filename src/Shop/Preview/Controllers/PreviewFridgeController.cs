/*
 * Animates a fridge model in and out of the shop preview using coroutines. Initialize caches the
 * fridge transform and its starting rotation, and it must run before Show or Hide, because both
 * read that cache. Show either snaps the fridge to full size or animates in two phases of 0.3
 * seconds each. The first phase scales the fridge from zero to one, and the second swings it from
 * a quarter turn back to its cached rotation. Hide shrinks the fridge to zero and then deactivates
 * the object. Both methods set isShow only after their animation ends.
 */
using System.Collections;

using LanroTra.Shop.Invoker;
using LanroTra.Shop.Invoker.Commands.Visual;
using LanroTra.Shop.Preview.Controllers.Base;
using LanroTra.Utils;
using UnityEngine;

namespace LanroTra.Shop.Preview.Controllers {
    public class PreviewFridgeController : BasePreviewController {
        [SerializeField] private GameObject fridgeGameObject;

        private Quaternion defaultRotation;
        private Transform fridgeTransform;

        /// <summary>
        /// Captures the rotation the fridge has at this point, so that Show can swing back to it
        /// and Hide can restore it.
        /// </summary>
        private void SetDefaultValues() {
            fridgeTransform = fridgeGameObject.transform;
            defaultRotation = fridgeTransform.rotation;
        }

        public override void Initialize() {
            SetDefaultValues();
            // The object starts hidden, and Show activates it.
            gameObject.SetActive(false);
        }

        public override void DeInitialize() {
        }

        public override void UpdateVisual() {
            StartCoroutine(UpdateVisualCoroutine());
        }
        
        private IEnumerator UpdateVisualCoroutine() {
            yield return null;
        }

        public override IEnumerator Show(bool isImmediate = false) {
            if (isImmediate) {
                isShow = true;
                // Full size at once, whatever scale an animated hide left.
                fridgeGameObject.transform.localScale = Vector3.one;
                gameObject.SetActive(true);
                ZoomCommand.Instance.Invoke(true);
                yield break;
            }

            ZoomCommand.Instance.Invoke();

            const float duration = 0.3f;
            fridgeGameObject.transform.localScale = Vector3.zero;
            // The root is positioned at the offscreen offset with identity rotation before it is
            // activated, so its first visible frame already uses this placement.
            transform.position = Vector3.up * GameConfig.OFFSCREEN_OFFSET;
            transform.rotation = Quaternion.identity;
            gameObject.SetActive(true);
            fridgeTransform.rotation = Quaternion.Euler(0.0f, -90f, 0.0f);
            float elapsedTime = 0f;
            
            while (elapsedTime < duration) {
                elapsedTime += Time.deltaTime;
                // The clamp keeps the last frame's overshoot from going past 1. If deltaTime
                // pushes elapsedTime to 0.32, progress becomes 1 rather than about 1.07, so the
                // scale ends at exactly one.
                float progress = Mathf.Clamp01(elapsedTime / duration);

                fridgeGameObject.transform.localScale = Vector3.one * progress;

                yield return null;
            }

            // The rotation phase starts only after the scale-up completes, and it interpolates
            // from the quarter turn to the cached default.
            elapsedTime = 0f;

            while (elapsedTime < duration) {
                elapsedTime += Time.deltaTime;
                float progress = Mathf.Clamp01(elapsedTime / duration);
                fridgeTransform.rotation = Quaternion.Slerp(Quaternion.Euler(0.0f, -90f, 0.0f), defaultRotation, progress);

                yield return null;
            }
            
            // isShow keeps its previous value through both phases, which together last at least
            // 0.6 seconds.
            isShow = true;
        }

        public override IEnumerator Hide(bool isImmediate = false) {
            if (isImmediate) {
                isShow = false;
                gameObject.SetActive(false);
                yield break;
            }
            
            // Resets any partial rotation and full scale, so the shrink always starts from the
            // default pose.
            fridgeTransform.rotation = defaultRotation;
            const float duration = 0.3f;
            fridgeGameObject.transform.localScale = Vector3.one;

            float elapsedTime = 0f;
            while (elapsedTime < duration) {
                elapsedTime += Time.deltaTime;
                float progress = Mathf.Clamp01(elapsedTime / duration);

                // Scale equals one minus progress, so at 0.15 seconds progress is 0.5 and the
                // scale is 0.5. Clamping makes the scale end at exactly zero before deactivation.
                fridgeGameObject.transform.localScale = Vector3.one - Vector3.one * progress;

                yield return null;
            }

            isShow = false;
            gameObject.SetActive(false);
        }
    }
}
