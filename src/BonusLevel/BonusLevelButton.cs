/*
 * Delays the bonus level buttons. Each time the object is enabled, a coroutine waits a remotely
 * configured cooldown. It then turns on the object's Animator at half speed and shows the No
 * button, unless the Animator is already enabled. NoAppear and NoDissappear switch the No button
 * and its AspectRatioFitter together.
 */
using System.Collections;
using LanroTra.Systems;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.BonusLevel
{
    public class BonusLevelButton : MonoBehaviour
    {
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        [SerializeField] private RectTransform noButton;

        /// <summary>
        /// Cached by ??= once a non-null system is found.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();

        /// <summary>
        /// Read again on every access, with 0 seconds as the default.
        /// </summary>
        private float appearTime => remoteConfigurationSystem.GetFloat(RemoteConfigKeys.BonusLevelPopUpCooldownTime, 0);

        private void OnEnable()
        {
            // Unity stops a MonoBehaviour's coroutines when its object is deactivated, so hiding
            // the buttons before the cooldown ends drops the pending appearance.
            StartCoroutine(AppearRoutine());
        }

        private void NoDissappear()
        {
            noButton.gameObject.SetActive(false);

            var obj = noButton.gameObject.GetComponent<AspectRatioFitter>();
            obj.enabled = false;
        }

        private void NoAppear()
        {
            noButton.gameObject.SetActive(true);

            var obj = noButton.gameObject.GetComponent<AspectRatioFitter>();
            obj.enabled = true;
        }

        private IEnumerator AppearRoutine()
        {
            yield return new WaitForSeconds(appearTime);

            // An Animator that is already enabled leaves everything unchanged, including the No
            // button.
            if (gameObject.GetComponent<Animator>().enabled == true)
            {
                yield break;
            }

            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().speed = 0.5f;

            noButton.gameObject.SetActive(true);
        }
    }
}
