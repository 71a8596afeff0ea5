/*
 * Listens for RequestRateUs events while the component is enabled and runs the Google Play in-app
 * review flow as a coroutine, unless a saved PlayerPrefs flag shows an earlier flow already
 * completed. The flag is written only after both the request step and the launch step report no
 * error, so a failed attempt leaves later events free to try again.
 */
using System;
using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.RateUs.Events;
using Google.Play.Review;
using Google.Play.Common;
using UnityEngine;

namespace LanroTra.RateUs
{
    public class RateUsHandler : MonoBehaviour
    {
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;

        /// <summary>
        /// Looked up lazily on first access and cached after that.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ?? (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);

        private LevelSystem levelSystem => _levelSystem ?? (_levelSystem = LevelSystem.Instance);

        /// <summary>
        /// The level system's milestone requests and any explicit request come as RequestRateUs
        /// events, and each leads to the same review request.
        /// </summary>
        private void OnEnable()
        {
            EventManager.RegisterHandler<RequestRateUsEvent>(OnRequestRateUs);
        }

        private void OnDisable()
        {
            // Removing the same method on disable stops an inactive or destroyed handler from
            // still reacting to events.
            EventManager.UnregisterHandler<RequestRateUsEvent>(OnRequestRateUs);
        }

        private void OnRequestRateUs(RequestRateUsEvent obj)
        {
            RequestRateUsPanel();
        }

        private void RequestRateUsPanel()
        {
            // Only a stored 1 blocks the request; a missing key reads as the default 0 and lets it
            // proceed.
            if (PlayerPrefs.GetInt("seen_rate_us", 0) == 1) return;

            StartCoroutine(RequestAppReviewAndroid());
        }

        private void TryToShow()
        {
        }
        
        
        private IEnumerator RequestAppReviewAndroid()
        {
            var reviewManager = new ReviewManager();
            var requestFlowOperation = reviewManager.RequestReviewFlow();
            yield return requestFlowOperation;
            // The launch step needs the review info that the request step returns, so an error
            // here ends the coroutine and leaves the flag unset.
            if (requestFlowOperation.Error != ReviewErrorCode.NoError) yield break;

            var playReviewInfo = requestFlowOperation.GetResult();
            var launchFlowOperation = reviewManager.LaunchReviewFlow(playReviewInfo);
            yield return launchFlowOperation;

            if (launchFlowOperation.Error != ReviewErrorCode.NoError) yield break;
            // Reached only when the launch also reported no error.
            PlayerPrefs.SetInt("seen_rate_us", 1);
        }
    }
}
