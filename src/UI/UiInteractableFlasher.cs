using DG.Tweening;
using UnityEngine;

namespace LanroTra.UI
{
    /// <summary>
    /// Draws the eye to an interactable by pulsing its scale a few times.
    /// </summary>
    public class UiInteractableFlasher : MonoBehaviour
    {
        private const float FLASH_SCALE = 1.15f;
        private const float FLASH_DURATION = 0.3f;
        private const int FLASH_COUNT = 3;

        public void Flash()
        {
            // An even loop count with Yoyo ends each pulse where it began, so the scale returns to
            // the one the object had before the flash.
            transform.DOKill(true);
            transform.DOScale(transform.localScale * FLASH_SCALE, FLASH_DURATION).SetLoops(FLASH_COUNT * 2, LoopType.Yoyo);
        }
    }
}
