/*
 * Holds the main canvas pieces that stay on screen and hides most of them while the shop is open.
 * Initialize finds the safe area child, and other windows get it and the no-ads button through the
 * two properties. Shop opened and closed events switch the settings, banner background, zoning and
 * level panels and the no-ads button off and back on.
 */
using LanroTra.Systems.Stars;
using LanroTra.Systems.EventSystem;
using LanroTra.UI;
using LanroTra.UI.Events;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class StaticMainCanvas : BaseWindow
    {
        [SerializeField]
        private RectTransform settingsPanel;
        [SerializeField]
        private RectTransform levelPanel;
        [SerializeField]
        private RectTransform zoningPanel;
        [SerializeField]
        private RectTransform noAdsButton;

        [SerializeField]
        private RectTransform shopButtonParent;

        [SerializeField]
        private RectTransform bannerBackground;

        private RectTransform safeAreaTransform;
        
        public RectTransform SafeAreaRectTransform => safeAreaTransform;
        public RectTransform NoAdsButton => noAdsButton;

        protected override void Initialize()
        {
            // Transform.Find with a plain name looks only at direct children, so the safe area
            // must sit right under this canvas.
            safeAreaTransform = transform.Find("Safe Area").GetComponent<RectTransform>();
        }

        private void OnEnable()
        {
            // Handlers are added on enable and removed on disable, so shop events have no effect
            // on a disabled canvas.
            EventManager.RegisterHandler<ShopWindowOpenedEvent>(OnShopWindowOpened);
            EventManager.RegisterHandler<ShopWindowClosedEvent>(OnShopWindowClosed);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<ShopWindowOpenedEvent>(OnShopWindowOpened);
            EventManager.UnregisterHandler<ShopWindowClosedEvent>(OnShopWindowClosed);
        }

        private void OnShopWindowOpened(ShopWindowOpenedEvent obj)
        {
            settingsPanel.gameObject.SetActive(false);
            bannerBackground.gameObject.SetActive(false);
            zoningPanel.gameObject.SetActive(false);
            levelPanel.gameObject.SetActive(false);

            noAdsButton.gameObject.SetActive(false);
        }

        private void OnShopWindowClosed(ShopWindowClosedEvent obj)
        {
            settingsPanel.gameObject.SetActive(true);
            bannerBackground.gameObject.SetActive(true);
            zoningPanel.gameObject.SetActive(true);
            levelPanel.gameObject.SetActive(true);
            // Closing the shop turns the no-ads button on, whatever state it was in before the
            // shop opened.
            noAdsButton.gameObject.SetActive(true);
        }
    }
}
