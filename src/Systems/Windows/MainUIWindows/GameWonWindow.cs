using LanroTra.PublisherEvents;
using System.Collections;
using LanroTra.Settings;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;
using LanroTra.Systems.Stars;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.RewardRoulette;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    /// <summary>
    /// Win screen: counts up coins and progress, lights stars, saves the star count, then offers
    /// the reward roulette.
    /// </summary>
    public class GameWonWindow : BaseWindow
    {
        [SerializeField]
        private TextMeshProUGUI percentageText;

        [SerializeField]
        private TextMeshProUGUI currencyText;

        [SerializeField]
        private GameObject[] stars;

        [SerializeField]
        private TextMeshProUGUI levelCompletedText;

        [SerializeField]
        private Image fillImage;

        private StarSystem _starSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        /// <summary>
        /// Falls back to the system's instance whenever no cached instance is set.
        /// </summary>
        private StarSystem starSystem =>
            _starSystem ?? StarSystem.Instance;

        [SerializeField] private RewardRoluettePanel rewardRoulettePanel;
        
        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ?? RemoteConfigurationSystem.Instance;
        
        private bool isRewardedVideoWatched = false;

        private int wonLevelNumber;

        protected override void Initialize()
        {
            EventManager.RegisterHandler<LevelSuccessEvent>(OnLevelSuccess);
        }

        /// <summary>
        /// A won level opens the window; its number is taken before the level system moves on.
        /// </summary>
        private void OnLevelSuccess(LevelSuccessEvent levelSuccessEvent)
        {
            wonLevelNumber = LevelSystem.Instance.CurrentLevelNumber;
            Appear();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventManager.UnregisterHandler<LevelSuccessEvent>(OnLevelSuccess);
        }

        protected override IEnumerator AppearProgress()
        {
            // Base appear runs to completion first, so the counters start only once the window is
            // shown.
            yield return StartCoroutine(base.AppearProgress());

            currencyText.text = "0";

            // The stars lit on an earlier win go out, so this win lights its own.
            foreach (GameObject star in stars)
                star.SetActive(false);

            int collectedStarCount = 0;
            // The count-up target is read from the star label's current text, so that label must
            // hold an integer.
            int realStarCount = int.Parse(starSystem.starText.text);
            // Counts from 0 to the label value over 2 seconds, rewriting the label and playing the
            // coin sound on every tween step.
            DOVirtual.Int(0, realStarCount, 2f, x =>
            {
                starSystem.starText.text = x.ToString();
                AudioSystems.SoundSystem.SoundSystem.Instance.PlayUI(name: "SFX_Coins");
            });

            percentageText.text = "0%";

            int percentageNumber = Mathf.RoundToInt(starSystem.CurrentProgressInLevel * 100);

            // Maps the level's total percent into the image's fill range given by these two
            // bounds.
            float fillAmount = Mathf.Lerp(0.3116461f, 0.5177922f, percentageNumber / 100f);

            fillImage.fillAmount = fillAmount;

            DOVirtual.Int(0, percentageNumber, 2, x =>
            {
                percentageText.text = "%" + x;
                
            });

            int currentLevel = wonLevelNumber;

            levelCompletedText.text = "LEVEL #LEVELNUMBER# COMPLETED"
                .Replace("#LEVELNUMBER#", currentLevel.ToString());

            yield return new WaitForSeconds(1);

            int starCount = 3;

            for (int i = 0; i < starCount; i++)
            {
                // Integer Random.Range excludes the upper bound, so this yields 1 to starCount.
                int random = Random.Range(1, starCount + 1);

                // Rerolls until the pick is a star not lit yet, so the picks light each star in a
                // random order.
                while (stars[random - 1].activeSelf)
                {
                    random = Random.Range(1, starCount + 1);
                }

                collectedStarCount = random;

                // Picks are 1-based, so subtract one to index the star array.
                stars[collectedStarCount - 1].SetActive(true);

                AudioSystems.SoundSystem.SoundSystem.Instance.PlayUI(name: "SFX_LevelRestore");
                yield return new WaitForSeconds(0.2f);
            }

            yield return null;
            
            // Awards and saves the full array length, not the number of stars lit above.
            starSystem.AddStar(stars.Length);

            SaveSystem.Instance.Set("LevelSuccessfulStar", stars.Length);

            WindowSystem.Instance.Show<ToastMessageWindow>();

            rewardRoulettePanel.SetOnCompletedCallback(OnRouletteRoutineCompleted);
            rewardRoulettePanel.Appear(0);
        }

        protected override void OnAppearingComplete()
        {
            base.OnAppearingComplete();
            
            // Loading of the next level begins as soon as the window has fully appeared; the level
            // system has already moved its number on.
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.ConfigureAndLoadLevel();
        }

        private void OnRouletteRoutineCompleted(bool isRewarded)
        {
            if (isRewarded)
            {
                isRewardedVideoWatched = true;

                WindowSystem.Instance.Get<StaticMainCanvas>().NoAdsButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Next: the window goes, showing the next level loaded behind it.
        /// </summary>
        public void _NextButton()
        {
            EventManager.Send(NextLevelTappedEvent.Create(Mathf.RoundToInt(starSystem.CurrentProgressInLevel * 100)));
            Disappear();
        }

        protected override IEnumerator DisappearProgress()
        {
            yield return StartCoroutine(base.DisappearProgress());
        }
    }
}
