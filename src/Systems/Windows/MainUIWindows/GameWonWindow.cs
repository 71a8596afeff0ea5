using System.Collections;
using LanroTra.Settings;
using LanroTra.Systems.AudioManagement;
using LanroTra.Systems.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Levels.SaveSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Publishing.RemoteConfig.Keys;
using LanroTra.Systems.Rewarded.LevelFail;
using LanroTra.Systems.Stars;
using LanroTra.Systems.Windows.Events;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.RewardRoulette;
using Slate.Utility;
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
        /// Falls back to a scene search whenever no cached instance is set, so each access may
        /// search the scene.
        /// </summary>
        private StarSystem starSystem =>
            _starSystem ?? FindObjectOfType<StarSystem>();

        [SerializeField] private RewardRoluettePanel rewardRoulettePanel;
        
        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ?? FindObjectOfType<RemoteConfigurationSystem>();
        
        private bool isRewardedVideoWatched = false;

        protected override IEnumerator AppearProgress()
        {
            // Base appear runs to completion first, so the counters start only once the window is
            // shown.
            yield return StartCoroutine(base.AppearProgress());

            currencyText.text = "0";

            int collectedStarCount = 0;
            // The count-up target is read from the star label's current text, so that label must
            // hold an integer.
            int realStarCount = starSystem.starText.text.ToInteger();
            // Counts from 0 to the label value over 2 seconds, rewriting the label and playing the
            // coin sound on every tween step.
            TweenManager.Instance.AddTween(SaveDataKeys.CurrencyKey, 0, realStarCount, 2f, x =>
            {
                starSystem.starText.text = x.ToString();
                AudioManager.Instance.PlaySfx("SFX_Coins",1);
            });

            percentageText.text = "0%";

            int percentageNumber = LevelPathTransformSetter.Instance.GetTotalPercent(1);

            // Maps the level's total percent into the image's fill range given by these two
            // bounds.
            float fillAmount = UiFillPercentCalculator.CalculatePercent(0.5177922f, 0.3116461f, percentageNumber);

            fillImage.fillAmount = fillAmount;

            TweenManager.Instance.AddTween(SaveDataKeys.CurrencyKey, 0, percentageNumber, 2, x =>
            {
                percentageText.text = "%" + x;
                
            });

            TextAnimationBehaviour textAnimationBehaviour = levelCompletedText.GetComponent<TextAnimationBehaviour>();

            textAnimationBehaviour.Play();

            int currentLevel = 1;

            levelCompletedText.text = LanguageSystem.GetInstance().GetText(LanguageComponentKeys.WinningCurrentLevelKey)
                .Replace("#LEVELNUMBER#", currentLevel.ToString());

            yield return new WaitForSeconds(1);

            int starCount = 3;

            for (int i = 0; i < starCount; i++)
            {
                // Integer Random.Range excludes the upper bound, so with starCount 3 this yields 1
                // or 2.
                int random = Random.Range(1, starCount);

                // Rerolls until the pick differs from the previous one, so consecutive picks
                // alternate.
                while (collectedStarCount == random)
                {
                    random = Random.Range(1, starCount);
                }

                collectedStarCount = random;

                // Picks are 1-based, so subtract one to index the star array.
                stars[collectedStarCount - 1].SetActive(true);

                AudioManager.Instance.PlaySfx("SFX_LevelRestore");
                yield return new WaitForSeconds(0.2f);
            }

            yield return null;
            
            // Awards and saves the full array length, not the number of stars lit above.
            starSystem.AddStar(stars.Length);

            ES3.Save(SaveDataKeys.LevelSuccessfulStarSaveKey, stars.Length);

            GameSettingsContainer.Instance.GetWindow(WindowType.Toaster)
                .ShowWindow();

            var componentOfType = GetComponentOfType<WindowCloser>();

            // The closer is enabled only while the toaster reports itself active.
            boolToasterActiveEventChannel.Event += active => { componentOfType.enabled = active; };
            
            LevelFailReward levelFailReward = new LevelFailReward(rewardRoulettePanel, GetComponent<WindowCloser>());

            StartCoroutine(levelFailReward.OnLevelFailedRewardActive(OnRouletteRoutineCompleted));

            // Raised last, after the roulette coroutine has started.
            levelSuccessedEventChannel.Raise();
        }

        protected override void OnAppearingComplete()
        {
            base.OnAppearingComplete();
            
            componentsEventChannel.Raise(this);
            
            // Loading of the next level begins as soon as the window has fully appeared.
            FindObjectOfType<AppContext>().GetGame().LevelSceneLoader.NextLevel();
        }

        private void OnRouletteRoutineCompleted(bool isRewarded)
        {
            if (isRewarded)
            {
                isRewardedVideoWatched = true;

                GameSettingsContainer.Instance.GetWindow(WindowType.No_Ads_LowerPanel).ShowWindow();
            }
        }

        protected override IEnumerator DisappearProgress()
        {
            if (WindowButton.Right == ButtonNumber)
            {
                // Subscribed before the base disappear runs, so a preload signal raised during it
                // still switches to gameplay.
                boolLevelPreloadReadyEventChannel.Event += preload =>
                {
                    if (preload)
                        stateEventChannel.Raise(GameState.InGamePlay.ToGameState());
                };
            }

            yield return StartCoroutine(base.DisappearProgress());
        }
    }
}
