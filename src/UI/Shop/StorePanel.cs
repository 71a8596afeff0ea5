/*
 * Switches a panel's visible tab and fades the panel in and out. Appear and Disappear pass their
 * duration to the CanvasGroup on the same GameObject, which is fetched on first use and cached.
 * SetTab gives the entry at the chosen index its content, the active background sprite and
 * position, and its connected object, and gives every other entry the passive look with its
 * content hidden.
 */
using System;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Inventory;
using LanroTra.UI.General;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using LanroTra.Systems.GameStates;
using GameAnalyticsSDK;
using LanroTra.Systems;
using LanroTra.Systems.Windows;

namespace LanroTra.UI.Shop
{
    public class StorePanel : MonoBehaviour
    {

        #region Serializable Variables

        [SerializeField] private Sprite activeTabBackground;
        [SerializeField] private Sprite passiveTabBackground;
        [SerializeField] private Vector2 activeTabPosition;
        [SerializeField] private Vector2 passiveTabPosition;
        [SerializeField] private RectPair[] Tabs;

        #endregion

        #region Private Variables

        private CanvasGroup _canvasGroup;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up once and reused; this needs a CanvasGroup on the same GameObject.
        /// </summary>
        private CanvasGroup canvasGroup => _canvasGroup ??= gameObject.GetComponent<CanvasGroup>();

        #endregion

        #region Public Functions

        public void Appear(float time)
        {
            canvasGroup.Appear(time);
        }

        public void Disappear(float time)
        {
            canvasGroup.Disappear(time);
        }

        /// <summary>
        /// An index outside 0 to Tabs.Length minus 1 matches no entry, so every tab is hidden and
        /// shown as passive. For example, an index of 1 with three tabs shows only the second tab.
        /// </summary>
        public void SetTab(int index)
        {
            for(var i = 0; i < Tabs.Length; i++)
            {
                Tabs[i].Tab.gameObject.SetActive(i == index);
                Tabs[i].TabBackground.sprite = i == index ? activeTabBackground : passiveTabBackground;
                var anchorPosition = Tabs[i].TabBackground.rectTransform.anchoredPosition;
                anchorPosition = i == index ? activeTabPosition : passiveTabPosition;
                // Vector2 is a value type, so the position only changes once it is written back
                // through the property.
                Tabs[i].TabBackground.rectTransform.anchoredPosition = anchorPosition;

                // The connected object is optional; an entry without one only switches its tab and
                // background.
                if(Tabs[i].ConnectedTab != null)
                {
                    if(i == index)
                    {
                        Tabs[i].ConnectedTab.SetActive(true);
                    }
                    else
                    {
                        Tabs[i].ConnectedTab.SetActive(false);
                    }
                }
            }
        }
        #endregion

        #region Inspector

        /// <summary>
        /// The inspector data for one tab: its content, its background image, and an optional
        /// object shown together with it.
        /// </summary>
        [Serializable]
        public class RectPair
        {
            public RectTransform Tab;
            public Image TabBackground;
            public GameObject ConnectedTab;
        }

        #endregion

    }
}
