/*
 * Drives the in-game star panel: a fill bar eased toward a target share each frame, stars that
 * reset and pop, and a slide in and out on Y. OnEnable subscribes to input callbacks and to
 * game-playing, game-won, level-loaded and star-progress events, and OnDisable removes the same
 * handlers. The target comes from the coin count's last digit, recomputed on reset, level load and
 * appear, or from a star-progress event's value, which is written second and so replaces it. Only
 * Update eases the visible fill; handlers either set the target or snap the image to zero.
 */
using LanroTra.Baskets;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using UnityEngine;
using LanroTra.Systems.Publishing.RemoteConfig;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using System;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Input;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Stars;
using LanroTra.Systems.Currency;

namespace LanroTra.UI.Stars
{
    public class InGameStarPanel : BaseStarPanel
    {
        [SerializeField] private RectTransform rect;
        /// <summary>
        /// Only the y of each position is used, by Appear and Dissappear; x and z of the panel stay
        /// as they are.
        /// </summary>
        [SerializeField] private Vector3 closedAnchoredPosition, openedAnchoredPosition;
        [SerializeField] private float animationTime;
        [SerializeField] private Image fillableImage;
        [SerializeField] private RectTransform particleSystemTransform;
        [SerializeField] private GameObject particleSystem;

        private float maxFillImageSpeed;
        /// <summary>
        /// Share of the bar, 0 to 1, that Update eases the image toward.
        /// </summary>
        private float targetFillAmount = 0;
        private float currentFillAmount = 0;
        private bool isInputExist = false;
        private StarSystem _starSystem;
        private InputSystem _inputSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private CurrencySystem _currencySystem;

        /// <summary>
        /// Looks up the singleton on first use and caches it; while Instance is null the lookup
        /// repeats on each access. OnEnable already uses inputSystem, so InputSystem.Instance must
        /// exist by then.
        /// </summary>
        private StarSystem starSystem
        {
            get
            {
                if (_starSystem == null)
                    _starSystem = StarSystem.Instance;
                return _starSystem;
            }
        }

        private InputSystem inputSystem
        {
            get
            {
                if (_inputSystem == null)
                    _inputSystem = InputSystem.Instance;
                return _inputSystem;
            }
        }

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                    _remoteConfigurationSystem = RemoteConfigurationSystem.Instance;
                return _remoteConfigurationSystem;
            }
        }

        private CurrencySystem currencySystem
        {
            get
            {
                if (_currencySystem == null)
                    _currencySystem = CurrencySystem.Instance;
                return _currencySystem;
            }
        }

        private void OnEnable()
        {
            inputSystem.OnDown += InputDown;
            inputSystem.OnUp += InputUp;
            EventManager.RegisterHandler<GamePlayingEvent>(OnGamePlayingStarted);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<StarProgressUpdateEvent>(OnStarProgressUpdate);

            // Reset after subscribing, so stars and fill target start from the current coin count.
            ResetUI();
        }

        private void OnDisable()
        {
            inputSystem.OnDown -= InputDown;
            inputSystem.OnUp -= InputUp;
            EventManager.UnregisterHandler<GamePlayingEvent>(OnGamePlayingStarted);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<StarProgressUpdateEvent>(OnStarProgressUpdate);

            fillableImage.fillAmount = 0f;
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            // Snaps the bar to empty; ResetUI then sets a fresh target that Update eases toward
            // from zero.
            fillableImage.fillAmount = 0f;
            ResetUI();
        }

        private void OnGameWon(GameWonEvent obj)
        {
            // Only the image is emptied; the target stays, so Update eases the bar back up to it
            // over the next frames.
            fillableImage.fillAmount = 0f;
        }

        private void UpdateStarsPositions()
        {
            // The cast applies to the coin value before the remainder, so only the last digit
            // counts: 37 coins give 7 and a target of 0.7.
            int currenntProgress = (int)currencySystem.GetCurrency("coin").Currency % 10;
            Debug.Log("currenntProgress " + currenntProgress);

            targetFillAmount = (float)currenntProgress / 10f;

            // A whole multiple of ten, e.g. 40 coins, gives 0; the target then becomes 0.1 and the
            // image is emptied so the bar grows from zero toward that tenth.
            if (targetFillAmount == 0f)
            {
                targetFillAmount = .1f;
                fillableImage.fillAmount = 0;
            }
        }

        private void OnStarProgressUpdate(StarProgressUpdateEvent obj)
        {
            // UpdateStars runs first and UpdateFillAmount second, so the event's progress is the
            // target left in place; a coin total ending in 0 still empties the image on the way.
            UpdateStars();
            UpdateFillAmount(obj.CurrentProgress);
            // The star just reached pops.
            if (obj.StarCount > 0 && obj.StarCount <= stars.Length)
                stars[obj.StarCount - 1].PlayCompletedAnimation();
        }

        /// <summary>
        /// The bar follows the level's filled share.
        /// </summary>
        private void UpdateFillAmount(float currentProgress)
        {
            // No clamp here; the Image clamps fillAmount to 0–1 when Update assigns it.
            targetFillAmount = currentProgress;
        }

        private void Update()
        {
            // Each frame covers 5 × deltaTime of the remaining gap, about 8% at 60 fps; a frame
            // longer than 0.2 s gives t above 1, which Lerp clamps, so the bar jumps to the
            // target.
            fillableImage.fillAmount = Mathf.Lerp(fillableImage.fillAmount, targetFillAmount, 5f * Time.deltaTime);
        }

        private void UpdateStars()
        {
            UpdateStarsPositions();
        }

        private void OnGamePlayingStarted(GamePlayingEvent obj)
        {
            // Both are zeroed, but Appear right after recomputes the target from the coins, so the
            // bar eases from empty toward that share.
            targetFillAmount = 0f;
            fillableImage.fillAmount = 0f;
            Appear();
        }

        public void Appear(float time = 0.5f)
        {
            UpdateStarsPositions();
            // Stops any running slide so an appear started mid-disappear, or the reverse, doesn't
            // compete with it.
            rect.DOKill();
            rect.DOAnchorPos3DY(openedAnchoredPosition.y, time);
        }

        public void Dissappear(float time = 0.5f, float delay = 0f)
        {
            rect.DOKill();
            rect.DOAnchorPos3DY(closedAnchoredPosition.y, time).SetDelay(delay);
        }

        public override void ResetUI()
        {
            base.ResetUI();
            UpdateStars();
        }

        private void InputDown(Vector2 pos)
        {
            isInputExist = true;
        }

        private void InputUp(Vector2 pos)
        {
            isInputExist = false;
        }
    }
}
