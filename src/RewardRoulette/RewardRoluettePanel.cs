/*
 * Runs an end-of-level coin multiplier roulette. Appear chooses whether the rewarded button is
 * shown, using remote config and the platform, and seeds the multiplier. It then fades the panel
 * in and starts the spin half a second later. While the spin tween runs, OnUpdated maps the
 * arrow's angle to a multiplier through the angle ranges. When the tween ends, the value is
 * frozen, the multiplied label flashes, and the get button grows in after a remote-configured
 * delay. A successful rewarded video pays the frozen multiple of the level's stars, and the next
 * button pays the stars once. Both then fly coin particles and open the grocery shop.
 */
using LanroTra.PublisherEvents;
using System;
using System.Collections;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Scores;
using LanroTra.Systems.Stars;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.RewardRoulette
{
    public class RewardRoluettePanel : MonoBehaviour
    {
        [SerializeField] private CurrencyData currencyData;

        [SerializeField] private RectTransform arrowPivot;
        [SerializeField] private TextMeshProUGUI multiplierText;
        [SerializeField] private TextMeshProUGUI multiplierTextClaim;
        [SerializeField] private TextMeshProUGUI nonMultipliedText;
        [SerializeField] private RectTransform MultipliedRectTransform;
        [SerializeField] private RectTransform NonMultipliedRectTransform;
        /// <summary>
        /// Checked in array order on every update. The first entry whose Min..Max range holds the
        /// wrapped angle wins, so overlaps go to the earlier entry. An angle in no range keeps the
        /// previous multiplier.
        /// </summary>
        [SerializeField] private AngleMultiplierData[] angleDatas;
        [SerializeField] private GameObject rewardedButton;
        [SerializeField] private GameObject rewardedGauge;
        /// <summary>
        /// Length in seconds of the spin tween that drives OnUpdated.
        /// </summary>
        [SerializeField] private float loopTime;

        [SerializeField] private RectTransform getButtonRect;

        /// <summary>
        /// Live value while spinning, seeded in Appear from PlayerPrefs with a floor of 2.
        /// </summary>
        private float currentMultiplier;
        /// <summary>
        /// Frozen when the spin tween completes; the rewarded payout reads this, not the live
        /// value.
        /// </summary>
        private float currentMultiplierCheck;

        private CanvasGroup _canvasGroup;
        private ScoreSystem _scoreSystem;
        private IWindow _baseWindow;
        private Action<bool> onCompletedCallback;
        private StarSystem _starSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private CurrencySystem _currencySystem;
        private VibrationSystem _vibrationSystem;

        /// <summary>
        /// Seconds, counted in real time, before the get button starts to scale in; defaults to 2.
        /// </summary>
        private float getButtonDelay => (float) remoteConfigurationSystem.GetFloat("roulette_x2_button_appear_time", 2f);
        private CanvasGroup canvasGroup => _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>());
        private ScoreSystem scoreSystem => _scoreSystem ?? (_scoreSystem = ScoreSystem.Instance);
        private IWindow baseWindow => _baseWindow ?? (_baseWindow = WindowSystem.Instance.Get<GameWonWindow>());

        private StarSystem starSystem => _starSystem ?? (_starSystem = StarSystem.Instance);

        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ?? (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);

        private CurrencySystem currencySystem =>
            _currencySystem ?? (_currencySystem = CurrencySystem.Instance);

        private VibrationSystem vibrationSystem =>
            _vibrationSystem ?? (_vibrationSystem = VibrationSystem.Instance);

        /// <summary>
        /// True only when the remote rewarded-button value is zero; the same value decides in Appear
        /// whether the rewarded button is shown.
        /// </summary>
        private bool isNoThanksInterActive => remoteConfigurationSystem.GetFloat("roulette_rewarded_button", 1) == 0;

        public void Appear(float time)
        {
            gameObject.SetActive(true);
            // The button shows only for exactly 1. A remote value such as 0.5 hides it, yet
            // isNoThanksInterActive stays false.
            rewardedButton.gameObject.SetActive(remoteConfigurationSystem.GetFloat("roulette_rewarded_button", 1) == 1);
            currentMultiplier = PlayerPrefs.GetFloat("current_roulette_multiplier", 2);
            // Example: a stored 1.5 becomes 2, a stored 5 stays 5, and a missing key gives 2.
            if (currentMultiplier < 2)
            {
                currentMultiplier = 2;
            }

            multiplierText.transform.parent.gameObject.SetActive(true);
            rewardedGauge.SetActive(true);
            multiplierText.text = $"COINS X{currentMultiplier}";
            nonMultipliedText.text = $"COINS X1";
            // With the rewarded button visible, the X1 label is centred at y -327; without it, the
            // label hangs from its top at y -145.
            NonMultipliedRectTransform.pivot = rewardedButton.activeSelf
                ? new Vector2(0.5f, 0.5f)
                : new Vector2(0.5f, 1f);
            NonMultipliedRectTransform.anchoredPosition = rewardedButton.activeSelf
                ? new Vector2(0f, -327f)
                : new Vector2(0f, -145f);

            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                rewardedButton.SetActive(false);
                NonMultipliedRectTransform.pivot = new Vector2(0.5f, 0.5f);
                NonMultipliedRectTransform.anchoredPosition = new Vector2(0, -200f);
                multiplierText.transform.parent.gameObject.SetActive(false);
            }

            canvasGroup.alpha = 0;
            LeanTween.value(gameObject, 0f, 1f, 0.25f).setOnUpdate(value => { canvasGroup.alpha = value; });
            if (rewardedButton.activeSelf) EventManager.Send(Claim5xRwOfferedEvent.Create());
            // The 0.25 s fade-in finishes before the spin begins.
            Invoke(nameof(StartRoulette), 0.5f);
        }

        public void Dissappear(float time)
        {
            // Stops the fade-in, the spin tween and its delayed calls, which are all tied to this
            // object, so their callbacks do not run after the panel goes away.
            LeanTween.cancel(gameObject);
            // The get button's endless pulse stops with the panel.
            LeanTween.cancel(getButtonRect.gameObject);
            // The fade-out starts from full opacity even if the fade-in was cut short.
            canvasGroup.alpha = 1f;
            LeanTween.value(gameObject, 1f, 0f, 0.1f).setOnUpdate(value => { canvasGroup.alpha = value; });
        }

        public void SetOnCompletedCallback(Action<bool> onCompletedCallback)
        {
            this.onCompletedCallback = onCompletedCallback;
        }

        private void ShowGroceryShopPanel(bool isRewarded)
        {
            // If the shop is already showing, a second claim returns here, so the reward panel is not
            // requested twice.
            if (WindowSystem.Instance.IsVisible<GroceryShopWindow>()) return;
            int multiplier = ((int) currentMultiplier);
            if (multiplier <= 0)
            {
                multiplier = 2;
            }
            WindowSystem.Instance.Show<GroceryShopWindow>();
        }
        
        private void LoadLevel(bool isRewarded)
        {
            // Passes the rewarded flag on to whoever set the callback.
            onCompletedCallback?.Invoke(isRewarded);
        }

        public void StartRoulette()
        {
            // Both labels start at half size; only the multiplied label later grows to 1.2.
            nonMultipliedText.transform.localScale = Vector3.one / 2f;
            multiplierText.transform.localScale = Vector3.one / 2f;
            // The pulse of an earlier appearance stops, so the button starts hidden again.
            LeanTween.cancel(getButtonRect.gameObject);
            // Zero scale keeps the button invisible until GetButtonShow grows it.
            getButtonRect.transform.localScale = Vector3.zero;

            NonMultipliedRectTransform.gameObject.SetActive(true);
            MultipliedRectTransform.gameObject.SetActive(false);

            // Timeline: after loopTime the value is frozen. At +0.5 s the multiplied label pops
            // with a heavy vibration, and at +1 s the X1 label returns and the button coroutine
            // starts. With loopTime 3 and a delay of 2, the button begins growing at about 6 s.
            LeanTween.value(gameObject, 0f, 1f, loopTime).setOnUpdate((float val) => OnUpdated()).setOnComplete(() =>
            {
                currentMultiplierCheck = currentMultiplier;
                LeanTween.delayedCall(gameObject, 0.5f, () =>
                {
                    NonMultipliedRectTransform.gameObject.SetActive(false);
                    MultipliedRectTransform.gameObject.SetActive(true);
                    LeanTween.scale(multiplierText.transform.gameObject, Vector3.one * 1.2f, 0.125f).setEaseOutBack()
                        .setIgnoreTimeScale(true);
                    vibrationSystem.TriggerHeavy();
                });
                LeanTween.delayedCall(gameObject,1f, () =>
                {
                    NonMultipliedRectTransform.gameObject.SetActive(true);
                    MultipliedRectTransform.gameObject.SetActive(false);
                    GetButtonAppear(getButtonRect);
                });
            });
        }

        private IEnumerator GetButtonShow(RectTransform rectTransform)
        {
            // Real-time waiting lets the button appear even while timeScale is zero.
            yield return new WaitForSecondsRealtime(getButtonDelay);
            // The ping-pong pulse repeats until StartRoulette or Dissappear cancels tweens on this
            // rect. The one-shot scale to 1 activates the button when it completes.
            LeanTween.scale(rectTransform, Vector3.one * 1.15f, 0.2f).setRepeat(-1).setLoopPingPong()
                .setIgnoreTimeScale(true);
            LeanTween.scale(rectTransform, Vector3.one, 0.2f).setDelay(0.2f)
                .setOnComplete(() => { getButtonRect.gameObject.SetActive(true); }).setEaseOutBack()
                .setIgnoreTimeScale(true);
        }

        public void GetButtonAppear(RectTransform rectTransform)
        {
            StartCoroutine(GetButtonShow(rectTransform));
        }

        public void ChangeBlockerActivation(bool activation)
        {
            // transform.Find matches only direct children by exact name, so both blockers must sit
            // directly under this panel.
            var Blocker_Roulette_X1 = transform.Find("Blocker_Roulette_X1");
            var Blocker_Roulette_X2 = transform.Find("Blocker_Roulette_X2");

            Blocker_Roulette_X1.gameObject.SetActive(activation);
            Blocker_Roulette_X2.gameObject.SetActive(activation);
        }

        private void OnUpdated()
        {
            // The text is set before this frame's sample, so the label shows the value picked on
            // the previous update.
            multiplierText.text = $"COINS X{currentMultiplier}";
            // Example: a z of 350 becomes -10 and 90 stays 90, so angle ranges are written in the
            // -180..180 span.
            var arrow_Rotation1 = WrapAngle(arrowPivot.localEulerAngles.z);
            foreach (var angleData in angleDatas)
            {
                if (arrow_Rotation1 >= angleData.Min && arrow_Rotation1 <= angleData.Max)
                {
                    currentMultiplier = angleData.Multiplier;
                    break;
                }
            }
        }

        private static float WrapAngle(float angle)
        {
            // For the 0–360 values that localEulerAngles returns, the result falls in (-180, 180];
            // 180 itself is not changed.
            angle %= 360;
            if (angle > 180)
                return angle - 360;

            return angle;
        }


        public void _OnClaimButtonClicked()
        {

        }

        private void OnRewardedVideoReady(bool isReady)
        {
            
        }

        private void OnShowRewardedVideoSuccess()
        {
            EventManager.Send(Claim5xRwCompletedEvent.Create());
            MultipliedRectTransform.gameObject.SetActive(false);
            NonMultipliedRectTransform.gameObject.SetActive(false);

            // The cast truncates the product: a frozen 2.5 with 25 stars adds 62 coins.
            currencyData.AddCurrency((int) (currentMultiplierCheck * starSystem.Current), true);
            ShowCurrency(currentMultiplierCheck, multiplierText.rectTransform);
            ShowGroceryShopPanel(true);
        }

        private void OnShowRewardedVideoFail()
        {
            LoadLevel(true);
        }

        public void _OnGetButtonClicked()
        {
            EventManager.Send(Claim5xRwTappedEvent.Create());
            // The same fail handler is passed for both callbacks after the success one, so any
            // non-success outcome completes with true.
            EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, OnShowRewardedVideoSuccess,
                OnShowRewardedVideoFail, OnShowRewardedVideoFail));
         
        }

        public void _OnNextButtonClicked()
        {
            EventManager.Send(Claim5xRwRejectedEvent.Create());
            MultipliedRectTransform.gameObject.SetActive(false);
            NonMultipliedRectTransform.gameObject.SetActive(false);

            // The X1 path pays the stars once.
            currencyData.AddCurrency(starSystem.Current, true);
            // The X1 flight starts from the claim label's position and shows exactly the star
            // count.
            ShowCurrency(1, multiplierTextClaim.rectTransform);
            ShowGroceryShopPanel(false);
        }

        private IEnumerator SendOnCompletedEvent(bool isRewarded, float delay)
        {
            // Real-time waiting still fires the callback while the game is paused.
            yield return new WaitForSecondsRealtime(delay);
            onCompletedCallback?.Invoke(isRewarded);
        }

        public void ShowCurrency(double multiplier, RectTransform rectTransform)
        {
            // The preview shows the same truncated amount that was just added, flying from the given
            // label's position to the coin panel.
            new CurrencyParticleFlow().MoveFromTo(currencyData.IconSprite, rectTransform.transform.position,
                FindObjectOfType<CurrencyPanelHandler>().GetTextTransform(), transform, amount: (int) (multiplier * starSystem.Current));
        }

        /// <summary>
        /// Takes the same path as a failed real ad.
        /// </summary>
        private void FailVideo_Editor()
        {
            LoadLevel(true);
        }

        private void SuccessVideo_Editor()
        {
            // Pays out exactly as a real successful ad would.
            OnShowRewardedVideoSuccess();
        }
    }
}
