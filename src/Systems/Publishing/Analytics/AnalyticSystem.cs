using System.Collections.Generic;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Analytics
{
    /// <summary>
    /// The analytics sink: each custom event and ad revenue is reported, with the parameters the
    /// publisher sets in data.
    /// </summary>
    [DisallowMultipleComponent]
    public class AnalyticSystem : BaseSystem<AnalyticSystem>
    {
        public Dictionary<string, object> data = new Dictionary<string, object>();

        public void LogCustomEvent(FirebaseAnalysisEvent analysisEvent, Dictionary<string, object> parameters = null)
        {
            Debug.Log("Analytics event " + analysisEvent + (parameters == null || parameters.Count == 0 ? "" : " " + string.Join(", ", parameters)));
        }

        /// <summary>
        /// A publisher event, under its name, or its type's for the few that carry none.
        /// </summary>
        public void LogEvent(CustomEvent publisherEvent)
        {
            Debug.Log("Analytics event " + (publisherEvent.EventName ?? publisherEvent.GetType().Name));
        }

        public void LogAdEventSource(double revenue)
        {
            Debug.Log("Analytics ad revenue " + revenue);
        }
    }

    /// <summary>
    /// The custom events reported to analytics.
    /// </summary>
    public enum FirebaseAnalysisEvent
    {
        Level7,
        Rewarded_UndoButton,
        Rewarded_TapToGetMoney,
        Rewarded_FinishedLevel,
        Rewarded_OpenBoxGift,
        Rewarded_WatKitchenGift,
        Rewarded_Other,
        Interstitial_Ad1,
        Interstitial_Ad2Barbeque,
        Interstitial_Ad3Fruit,
        Interstitial_Ad4,
        Banner_Ad1,
        Banner_Ad2,
        Banner_Ad3,
        Banner_Ad4
    }
}
