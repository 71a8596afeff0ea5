/*
 * Runs the startup loading screen, stepping a slider and percentage label from 0 to 100 one
 * percent at a time, then fading the screen out and disabling it. While enabled it listens through
 * EventManager. GameSceneLoadedEvent raises the limit to 100, starts the counting coroutine and
 * opens the main menu, while SetGameOpenLoadingPercentageEvent only records a new limit. Steps
 * below 49 percent take 1.2–1.8 seconds each, and later ones at most 0.2 seconds.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Scenes.Events;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.GameOpenLoadings
{
    public class GameOpenLoading : MonoBehaviour
    {
        [SerializeField] private Slider slider;
        [SerializeField] private TextMeshProUGUI percentageText;
        private int currentPercentageLimit;
        private int currentPercentage;

        private void OnEnable()
        {
            gameObject.SetActive(true);
            // Resets the display to 0% and both counters on every enable, so a screen shown again
            // starts from zero.
            slider.value = 0f;
            percentageText.text = slider.value.ToString() + "%";
            currentPercentageLimit = 0;
            currentPercentage = 0;
            EventManager.RegisterHandler<GameSceneLoadedEvent>(OnGameSceneLoadedEvent);
            EventManager.RegisterHandler<SetGameOpenLoadingPercentageEvent>(OnPercentageSet);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<GameSceneLoadedEvent>(OnGameSceneLoadedEvent);
            EventManager.UnregisterHandler<SetGameOpenLoadingPercentageEvent>(OnPercentageSet);
        }

        private void OnGameSceneLoadedEvent(GameSceneLoadedEvent gameSceneLoadedEvent)
        {
            // Cancels any counting or fade coroutines still running on this component before a new
            // run starts.
            StopAllCoroutines();
            // The game scene is the last loading step, so the bar may now count up to 100, and the
            // main menu opens on it.
            currentPercentageLimit = 100;
            StartCoroutine(EventLoading());
            WindowSystem.Instance.Show<MainMenuWindow>();
        }

        private void OnPercentageSet(SetGameOpenLoadingPercentageEvent setGameOpenLoadingPercentageEvent)
        {
            currentPercentageLimit = setGameOpenLoadingPercentageEvent.Percentage;
        }

        private IEnumerator EventLoading()
        {
            while (currentPercentageLimit != 100)
            {
                StartCoroutine(FakeLoading());
                // FakeLoading is started without waiting for it; this wait holds until the counter
                // reaches the current limit.
                yield return new WaitUntil(() => currentPercentage >= currentPercentageLimit);
            }
            // Once the limit is 100 the counter is stepped up to 100 one percent at a time, and the
            // fade starts only after the counter itself shows 100.
            while (currentPercentage < 100)
                yield return StartCoroutine(FakeLoading());
            StartCoroutine(DisactivateCoroutine());
        }

        private IEnumerator FakeLoading()
        {
            if (currentPercentage < 49)
            {
                yield return new WaitForSeconds(Random.Range(1.2f, 1.8f));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(0f, 0.2f));
            }
            // Keeps the counter from going past 100.
            if (currentPercentage == 100) yield break;
            currentPercentage++;
            ChangeValue((float)currentPercentage / 100);
            percentageText.text = currentPercentage + "%";
        }

        private IEnumerator DisactivateCoroutine()
        {
            yield return new WaitForSeconds(0.5f);
            // Needs a CanvasGroup on this object; DOFade tweens its alpha to 0 over the same 0.3
            // seconds that is waited next.
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.DOFade(0, 0.3f);
            yield return new WaitForSeconds(0.3f);
            // Deactivating the object triggers OnDisable, which unregisters both handlers.
            gameObject.SetActive(false);
        }

        private void ChangeValue(float value)
        {
            float startValue = slider.value;
            // Each tween starts from the slider's value at that moment, so a step that arrives
            // mid-tween continues from wherever the previous tween had reached.
            DOVirtual.Float(startValue, value, 0.5f, newValue =>
            {
                slider.value = newValue;
            }).SetEase(Ease.OutQuad);
        }
    }
}
