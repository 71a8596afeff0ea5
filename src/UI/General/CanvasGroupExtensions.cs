using DG.Tweening;
using UnityEngine;

namespace LanroTra.UI.General
{
    /// <summary>
    /// Fades a panel's canvas group in or out over the given seconds; a shown panel takes input,
    /// a hidden one does not.
    /// </summary>
    public static class CanvasGroupExtensions
    {
        public static void Appear(this CanvasGroup canvasGroup, float time)
        {
            canvasGroup.interactable = canvasGroup.blocksRaycasts = true;
            canvasGroup.DOFade(1, time);
        }

        public static void Disappear(this CanvasGroup canvasGroup, float time)
        {
            canvasGroup.interactable = canvasGroup.blocksRaycasts = false;
            canvasGroup.DOFade(0, time);
        }
    }
}
