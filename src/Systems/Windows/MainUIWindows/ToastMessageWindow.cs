/*
 * Shows a short text message in a panel that grows from zero to full size over 0.2 seconds and
 * hides at once. Callers go through ShowPanel, which sets the text and then starts the window's
 * appear.
 */
using System.Collections;
using LanroTra.UI;
using PixelsoftGames.Extensions.UnityObject;
using TMPro;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class ToastMessageWindow : BaseWindow
    {
        [SerializeField]
        private CanvasGroup textCanvasGroup;

        [SerializeField]
        private RectTransform textPanelRectTransform;

        [SerializeField]
        private TextMeshProUGUI toastText;
        
        protected override IEnumerator AppearProgress()
        {
            var appearScale = Vector3.one;
            
            // The panel restarts from zero scale every time, so each toast grows in again.
            textPanelRectTransform.localScale = Vector3.zero;

            textCanvasGroup.alpha = 1;

            yield return textPanelRectTransform.ScaleTo(appearScale,0.2f);
        }

        protected override IEnumerator DisappearProgress()
        {
            textPanelRectTransform.localScale = Vector3.zero;

            textCanvasGroup.alpha = 0;
            
            yield return null;
        }

        private void OnDisable()
        {
            // Resetting the scale here keeps a panel disabled mid-growth from reappearing
            // part-sized.
            textPanelRectTransform.localScale = Vector3.zero;
        }

        public void ShowPanel(string message)
        {
            // The text is set before Appear, so it is already in place when the panel grows.
            toastText.text = message;
            Appear();
        }
    }
}
