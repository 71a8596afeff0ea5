/*
 * Tracks the player's progress through a normal level list and a bonus level list, and loads the
 * chosen level into a matching child controller. Saved numbers for the current, highest and bonus
 * levels advance when a GameWonEvent arrives and are persisted through SaveSystem; past the end of
 * the normal list, play loops back. Loading flows from SetLevel, which resolves an ILevel, to
 * LevelLoaded, which saves, picks a controller by the level's gameplay view, tells it to load and
 * then sends LevelLoadedEvent. SetAllLevels decides which list AllLevels returns, so it must be
 * set before a level is loaded or advanced. Initialize registers the event handlers and
 * DeInitialize removes them.
 */
using LanroTra.PublisherEvents;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanroTra.RateUs.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Helpers;
using LanroTra.Systems.Helpers.Extentions;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using LanroTra.Systems.Scenes.Events;
using UnityEngine;
using Object = System.Object;

namespace LanroTra.Systems.Levels
{
    [DisallowMultipleComponent, DefaultExecutionOrder(ExecutionOrders.LEVEL_SYSTEM)]
    public partial class LevelSystem : BaseSystem<LevelSystem>, ILevelSystem
    {
        /// <summary>
        /// How far a level number past the end of the list steps back, and also the lowest number
        /// it can land on when looping; see IncreaseDefaultLevel.
        /// </summary>
        private const int LOOP_LEVEL_INDEX = 3;
        [SerializeField] private AllLevels rewardedAllLevesPerTwo;
        [SerializeField] private AllLevels rewardedBasketAllLeves;
        [SerializeField] private AllLevels bonusLevels;

        /// <summary>
        /// Every lookup by level number goes through this, so the bonus flag switches the list that
        /// both advancing and loading read.
        /// </summary>
        public AllLevels AllLevels { get => isBonusBasketLevels ? bonusLevels : rewardedAllLevesPerTwo; }

        public int CurrentLevelNumber { get => currentLevelNumber; set => currentLevelNumber = value; }
        public int HighestLevelNumber { get => highestLevelNumber; }
        public ILevel CurrentLevel { get => currentLevel; }
        public ILevelController CurrentLevelController { get => currentLevelController; }
        public bool IsLevelReady { get; private set; }
        public bool BonusLevelActivated => isBonusBasketLevels;
        public string CurrentLevelID => currentLevel?.ID;
        /// <summary>
        /// True only when the current level is LevelData whose basket identifier is present and
        /// holds a positive number.
        /// </summary>
        public bool IsRewardedBasket => currentLevel is LevelData levelData && levelData.RewardedBasketIdentifier.identifier != null
                                        && levelData.RewardedBasketIdentifier.identifier.identifier > 0;

        [SerializeField] private bool waitRemoteInEditor;
        /// <summary>
        /// These five numbers are persisted by SaveSystem under the given keys. Normal level
        /// numbers count from 1, while bonus numbers are used directly as list indexes.
        /// </summary>
        [SavedAs("currentLevelNumber")] private int currentLevelNumber;
        [SavedAs("highestLevelNumber")] private int highestLevelNumber;
        [SavedAs("bonusCurrentLevelNumber")] private int bonusCurrentLevelNumber;
        [SavedAs("bonusHighestLevelNumber")] private int bonusHighestLevelNumber;
        [SavedAs("latestBonusShownHighestLevelNumber")] private int latestBonusShownHighestLevelNumber;
        private List<ILevelController> _levelControllers;
        private ILevelController currentLevelController;
        private ILevelController previousLevelController;
        private ILevel currentLevel;

        private bool isLevelIndexArrayAssigned = false;
        private bool isBonusBasketLevels;
        /// <summary>
        /// Write-only. It mirrors the highest level into the PlayerPrefs key "hln" and is set after
        /// each advance.
        /// </summary>
        private int highestLevelNumberPlayerPrefs
        {
            set => PlayerPrefs.SetInt("hln", value);
        }
        
        public int LatestBonusShownHighestLevelNumber { get => latestBonusShownHighestLevelNumber; }

        /// <summary>
        /// The bonus level is offered each second level reached since it was last offered, and not
        /// on a bonus level.
        /// </summary>
        public bool IsBonusLevelDue => !isBonusBasketLevels && highestLevelNumber - latestBonusShownHighestLevelNumber >= 2;

        /// <summary>
        /// Built lazily, once, from every child ILevelController, inactive ones included.
        /// SetLevelContoller indexes this list by gameplay view, so hierarchy order matters.
        /// </summary>
        private List<ILevelController> levelControllers
        {
            get
            {
                if (_levelControllers == null)
                {
                    _levelControllers =
                        new List<ILevelController>(GetComponentsInChildren<ILevelController>(includeInactive: true));
                }

                return _levelControllers;
            }
        }

        public override void Initialize()
        {
            this.HighestLevelNumber.WriteToLogger("HighestLevelNumberOnCreateLevel");

            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameSceneLoadedEvent>(OnGameSceneLoaded);

            // The first controller that reports itself active and whose GameObject is active in
            // the hierarchy becomes the starting controller. If none qualifies,
            // currentLevelController keeps its value.
            foreach (var levelController in levelControllers.Where(x => x.IsActive))
            {
                var levelObject = levelController.gameObject;
                var isObjectActive = levelObject.activeInHierarchy;
                if (isObjectActive)
                {
                    "LevelController is active on initialize: {0} {1}".FormatString(levelController, gameObject)
                        .WriteToLogger("LevelSystem");

                    currentLevelController = levelController;
                    break;
                }
            }

            // The level only becomes ready once LoadLevel has finished.
            IsLevelReady = false;
        }

        public override void DeInitialize()
        {
            // Stops a pending load or unload coroutine, so it cannot run after the handlers and
            // references below are cleared.
            StopAllCoroutines();
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameSceneLoadedEvent>(OnGameSceneLoaded);
            IsLevelReady = false;
            currentLevelController = null;
            previousLevelController = null;
            currentLevel = null;
        }

        public override void SetDefaults()
        {
            // Play starts at level 1, which is also the highest level reached; no bonus level has
            // been played yet. Saved numbers are loaded over these.
            currentLevelNumber = 1;
            highestLevelNumber = 1;
            bonusCurrentLevelNumber = 0;
            bonusHighestLevelNumber = 0;
            latestBonusShownHighestLevelNumber = 0;
            "HighestLevelNumber is {0} in LevelPreviewSignal.DispatchFirst()".FormatString(highestLevelNumber)
                .WriteToLogger();
        }

        public void SetHighestBonus()
        {
            "OLD latestBonusShownHighestLevelNumber {0}".FormatString(latestBonusShownHighestLevelNumber).WriteToLogger();
            if (highestLevelNumber == 0)
            {
                EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            }
            
            // Recording the highest level at the time of the offer restarts the count that
            // IsBonusLevelDue measures. For example, an offer made at highest level 4 is due again
            // at 6.
            latestBonusShownHighestLevelNumber = highestLevelNumber;
            "NEW latestBonusShownHighestLevelNumber {0}".FormatString(latestBonusShownHighestLevelNumber).WriteToLogger();
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            // The flag is read here, before IncreaseLevel runs, so the completion event and the
            // counter advance both use the bonus list; the flag is cleared only afterwards.
            if (isBonusBasketLevels)
                EventManager.Send(BonusLevelCompletedEvent.Create());
            IncreaseLevel();
            // A won bonus level returns play to the normal levels.
            SetAllLevels(false);
        }

        public void IncreaseLevel()
        {
            if (isBonusBasketLevels)
            {
                IncreaseBonusLevel();
            }
            else
            {
                IncreaseDefaultLevel();
            }

            // Both normal and bonus progress are saved on every advance, whichever list was active.
            SaveSystem.Instance.Save(this);

            // The PlayerPrefs mirror is written after the save, with the already advanced highest
            // number.
            highestLevelNumberPlayerPrefs = highestLevelNumber;
        }

        private void IncreaseDefaultLevel()
        {
            "WRONG LEVEL? {0}".FormatString(currentLevelNumber).WriteToLogger("X");
            currentLevelNumber++;

            // The highest level only grows. Replaying an earlier level moves the current number on
            // but leaves the highest alone until the current number passes it.
            if (currentLevelNumber > highestLevelNumber)
            {
                highestLevelNumber = currentLevelNumber;
                
                // A rate prompt is requested whenever a new highest level is one of these numbers.
                if (highestLevelNumber == 3
                    || highestLevelNumber == 6
                    || highestLevelNumber == 9
                    || highestLevelNumber == 12
                    || highestLevelNumber == 15)
                {
                    "Level {0} passed. Show Level Rate box".FormatString(highestLevelNumber).WriteToLogger("Rate");
                    EventManager.Send(RequestRateUsEvent.Create());
                }
            }

            var levelCount = AllLevels.Levels.Count;
            // Example with 20 levels: moving to 21 gives 21 - 3 = 18, so the last three levels
            // replay. The highest number stays at 21, which is why GetHighestLevelData caps it.
            if (currentLevelNumber > levelCount)
            {
                var newLevelNumber = currentLevelNumber - LOOP_LEVEL_INDEX;
                currentLevelNumber = newLevelNumber < LOOP_LEVEL_INDEX ? LOOP_LEVEL_INDEX : newLevelNumber;
            }
        }

        private void IncreaseBonusLevel()
        {
            // Advances only while the bonus list is active; otherwise nothing changes.
            if (AllLevels == bonusLevels)
            {
                var levelCount = AllLevels.Levels.Count;
                // The clamp keeps the number at least 1, so a saved zero (never played) becomes 1.
                bonusCurrentLevelNumber = Mathf.Clamp(bonusCurrentLevelNumber + 1, 1, int.MaxValue);
                "BonusCurrentlevel: {0} of total {1}".FormatString(bonusCurrentLevelNumber, levelCount)
                    .WriteToLogger("IncreaseBonusLevel");
                if (bonusCurrentLevelNumber > bonusHighestLevelNumber)
                {
                    bonusHighestLevelNumber = bonusCurrentLevelNumber;
                }

                // Example with 10 bonus entries: moving from 9 to 10 resets the number to 1 and
                // clears the bonus highest, locking basketball levels again.
                if (bonusCurrentLevelNumber >= levelCount)
                {
                    bonusCurrentLevelNumber = 1;
                    bonusHighestLevelNumber = 0;
                }
            }
        }


        /// <summary>
        /// The number is stored as given and is not saved here. The loading path reads it as
        /// 1-based, so it must lie between 1 and the list count.
        /// </summary>
        public void SetLevelIndex(int levelIndex)
        {
            currentLevelNumber = levelIndex;
        }

        /// <summary>
        /// The bonus path uses this number directly as a list index.
        /// </summary>
        public void SetBonusLevelIndex(int levelIndex)
        {
            bonusCurrentLevelNumber = levelIndex;
        }

        public void SetCurrentLevelNumberViaID(string levelId)
        {
            // Looks up the ID in the active list and takes that level's Index as the level number;
            // when no ID matches, the number falls back to 9.
            var currentLevel = AllLevels.Levels.FirstOrDefault(x => x.ID == levelId);
            if (currentLevel != null)
            {
                currentLevelNumber = currentLevel.Index;
            }
            else
            {
                currentLevelNumber = 9;
            }
        }

        public void OpenSessionFirstLevel()
        {
            "LevelSystem.OpenSessionFirstLevel()".WriteToLogger();
            ConfigureAndLoadLevel();
        }

        private IEnumerator ConfigureAndLoadLevelCoroutine()
        {
            // The ID is read with the 1-based number. Yielding the matched level object makes
            // Unity wait one frame before SetLevel runs.
            var levelId = AllLevels.Levels[currentLevelNumber - 1].ID;
            "Latest level index is {0}".FormatString(levelId).WriteToLogger();
            "Remote configuration result is {0}".FormatString(currentLevelNumber).WriteToLogger();

            yield return AllLevels.Levels.FirstOrDefault(x => x.ID == levelId);

            SetLevel();
        }

        public void SetAllLevels(bool bonusBasket)
        {
            isBonusBasketLevels = bonusBasket;
        }
        
        public ILevel GetHighestLevelData()
        {
            "[GetHighestLevelData] highestLevelNumber is {0}".FormatString(highestLevelNumber).WriteToLogger();
            
            // Level numbers count from 1, so level N is list entry N - 1; past the last level the
            // highest number outgrows the list, and the last level stands for it.
            return AllLevels.Levels[Mathf.Min(highestLevelNumber, AllLevels.Levels.Count) - 1];
        }

        public void ConfigureAndLoadLevel()
        {
            // In bonus mode the coroutine is skipped and a random bonus entry is loaded at once.
            if (isBonusBasketLevels)
            {
                ConfigureAndLoadBonusLevelEditor();
                return;
            }

            // Stopping earlier coroutines keeps two loads from racing.
            StopAllCoroutines();
            StartCoroutine(ConfigureAndLoadLevelCoroutine());
        }

        public void ConfigureAndLoadBonusLevel()
        {
            // A zero saved bonus number means no bonus level has been played yet, so a random
            // start below the list count is picked, as in ConfigureAndLoadBonusLevelEditor.
            if (bonusCurrentLevelNumber == 0)
            {
                bonusCurrentLevelNumber = UnityEngine.Random.Range(1, AllLevels.Levels.Count);
            }

            // Example with 10 entries when both numbers are 4: 4 % 9 + 1 = 5.
            if (currentLevelNumber == bonusCurrentLevelNumber)
            {
                "New Bonus Level Number due to rewarded ad".FormatString(currentLevelNumber)
                    .WriteToLogger("ConfigureAndLoadBonusLevel");
                // Past the last bonus level it starts over at 1, as IncreaseBonusLevel does.
                bonusCurrentLevelNumber = bonusCurrentLevelNumber % (AllLevels.Levels.Count - 1) + 1;
            }

            // This local copy is only logged; SetLevel reads the entry again from
            // bonusCurrentLevelNumber.
            var currentLevel = AllLevels.Levels[bonusCurrentLevelNumber];

            currentLevel.WriteToLogger("ConfigureAndLoadBonusLevel");

            SetLevel();
        }

        public void ConfigureAndLoadBonusLevelEditor()
        {
            var levelCount = AllLevels.Levels.Count;
            // Unity's integer Random.Range excludes its upper bound, so this picks an entry from 1
            // to count - 1 and never entry 0.
            var newBonusIndex = UnityEngine.Random.Range(1, levelCount);
            bonusCurrentLevelNumber = newBonusIndex == 0 ? 1 : newBonusIndex;
            var currentLevel = AllLevels.Levels[bonusCurrentLevelNumber];
            currentLevel.WriteToLogger("ConfigureAndLoadBonusLevelEditor");
            SetLevel();
        }

        protected virtual void SetLevel()
        {
            if (isBonusBasketLevels)
            {
                // GetHighestBonusLevel may replace a locked entry with a random normal level, so
                // the loaded level can differ from the entry at bonusCurrentLevelNumber.
                LevelLoaded(GetHighestBonusLevel());

                // The comparison succeeds only when the entry was loaded as-is, because a
                // substitute always has the Normal view. Only then does the bonus number advance.
                if (GetHighestBonusLevel() == AllLevels.Levels[bonusCurrentLevelNumber])
                {
                    IncreaseBonusLevel();
                }
            }
            else
            {
                // As in the coroutine above, level N is list entry N - 1.
                LevelLoaded(AllLevels.Levels[currentLevelNumber - 1]);

                if (currentLevelNumber == 1)
                {
                    "First, time is {0} delay {1}".FormatString((float) PlayerPrefs.GetInt("we") / 60,
                        PlayerPrefs.GetString("ft")).WriteToLogger("Log_On_Dev");
                }

                // LevelPreviewEvent is sent only for normal levels, after the controller has
                // loaded.
                EventManager.Send(new LevelPreviewEvent());
            }
        }


        protected ILevel GetHighestBonusLevel()
        {
            var currentBonusLevel = AllLevels.Levels[bonusCurrentLevelNumber];

            // A basketball-view bonus entry whose Index is above the bonus highest counts as
            // locked. Example: with bonus highest 2, an entry with Index 5 is replaced by a random
            // Normal-view level from the same list.
            if (currentBonusLevel.GameplayView == LevelGameplayViews.BasketBall
                && currentBonusLevel.Index > bonusHighestLevelNumber)
            {
                currentBonusLevel = AllLevels.Levels.Where(x => x.GameplayView == LevelGameplayViews.Normal)
                    .ToArray().Random();
            }

            return currentBonusLevel;
        }

        private void SetLevelContoller()
        {
            var levelIndex = 0;

            if (isBonusBasketLevels)
            {
                var currentBonusLevel = GetHighestBonusLevel();
                // The controller index is the gameplay view's enum value minus Normal's, so the
                // child controllers must follow the enum order starting at Normal.
                levelIndex = (int) AllLevels.Levels.FirstOrDefault(x => x.ID == currentBonusLevel.ID).GameplayView -
                             (int) LevelGameplayViews.Normal;
            }
            else
            {
                var highestLetvelNumber = GetHighestLevelData().Index;
                var levelGameViewForHighest = AllLevels.Levels[highestLetvelNumber - 1].GameplayView;
                var currentLevel = AllLevels.Levels[currentLevelNumber - 1];

                // While the highest level data is level 1, the controller follows that level's
                // view; afterwards it follows the current level's view.
                var levelDataGameView = highestLetvelNumber == 1 ? levelGameViewForHighest : currentLevel.GameplayView;

                levelIndex = (int) levelDataGameView - (int) LevelGameplayViews.Normal;
            }

            // When no controller matches, the method logs and returns, keeping the earlier
            // controller.
            if (levelIndex >= levelControllers.Count)
            {
                $"Matched level controller is not found for level index ({levelIndex})".WriteToLogger();
                return;
            }

            currentLevelController = levelControllers[levelIndex];
            SetControllers();
        }

        private void LoadLevel()
        {
            SetLevelContoller();
            currentLevelController.LoadLevel(currentLevel, previousLevelController);

            // Readiness is set after the controller loads and before LevelLoadedEvent goes out, so
            // listeners see the level as ready.
            IsLevelReady = true;
            EventManager.Send(LevelLoadedEvent.Create(currentLevel, currentLevelController));
        }
        
        public void LevelLoaded<T>(T level, object levelRef = default) where T : ILevel
        {
            currentLevel = level;

            // Progress is saved before the controller loads the level.
            SaveSystem.Instance.Save(this);

            LoadLevel();
        }


        public void LevelUnLoaded()
        {
            // Unloading runs as a coroutine on this component, so StopAllCoroutines in
            // ConfigureAndLoadLevel or DeInitialize also cancels it.
            StartCoroutine(UnloadLevelCoroutine());
        }
    }
}
