/*
 * Tracks how many of a level's grid cells are filled and turns that into progress, win, fail and
 * bonus-offer decisions, which it passes on through events and the game state system. The grid
 * count event sets the total, each filled-count event replaces the filled number and may end the
 * level, and the unload event judges an unfinished grid before clearing the counts. The totals and
 * the rewarded-basket flag are shared by those handlers, so the grid count must arrive before
 * fills for a win to be possible.
 */
using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.Grid.Events;
using LanroTra.Level;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Stars;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.Grid
{
    public class LevelGridManager : MonoBehaviour
    {
        #region Variables Serialized in Unity

        /// <summary>
        /// Its grid list is read once in Awake, so it must be assigned or Awake throws.
        /// </summary>
        [SerializeField] private Fridge.FridgeConroller fridgeController;

        #endregion
        #region Private Fields

        private RemoteConfigurationSystem _remoteConfigurationSystem;
        /// <summary>
        /// Total cells for the current level; it is zero between levels, which keeps an empty grid
        /// from counting as full.
        /// </summary>
        private int allLevelGrids;
        /// <summary>
        /// Copied whole from the latest event rather than incremented, so a repeated event does not
        /// count twice.
        /// </summary>
        private int filledLevelGrids;
        private List<BaseBoxGrid> baseboxGrids;
        private GameStateSystem gameStateSystem;
        private LevelSystem levelSystem;
        /// <summary>
        /// Whether the current level has a rewarded basket; on unload it picks between the
        /// not-winnable path and the winnable one.
        /// </summary>
        private bool IsRWBasketExist;

        #endregion

        #region MonoBehaviours

        private void Awake()
        {
            // Singletons are cached once here, and the handlers below use them without null
            // checks.
            gameStateSystem = GameStateSystem.Instance;
            levelSystem = LevelSystem.Instance;
            baseboxGrids = fridgeController.BaseBoxGridsList;
            IsRWBasketExist = levelSystem.IsRewardedBasket;
        }

        private void OnEnable()
        {
            // Each handler registered here is removed in OnDisable with the same method, so a
            // disabled manager reacts to none of these events.
            EventManager.RegisterHandler<Level.Events.LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.RegisterHandler<Fridge.Events.FilledGridCountEvent>(OnFilledGrid);
            EventManager.RegisterHandler<Fridge.Events.GridCountEvent>(OnGridCount);
            EventManager.RegisterHandler<Level.Events.LevelWinEvent>(OnLevelWin);
            EventManager.RegisterHandler<Level.Events.IsRewardedBasketEvent>(OnRWExist);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<Level.Events.LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.UnregisterHandler<Fridge.Events.FilledGridCountEvent>(OnFilledGrid);
            EventManager.UnregisterHandler<Fridge.Events.GridCountEvent>(OnGridCount);
            EventManager.UnregisterHandler<Level.Events.LevelWinEvent>(OnLevelWin);
            EventManager.UnregisterHandler<Level.Events.IsRewardedBasketEvent>(OnRWExist);
        }
        #endregion


        #region Getter Systems

        private RemoteConfigurationSystem remoteConfigurationSystem =>
            this._remoteConfigurationSystem ?? (this._remoteConfigurationSystem = RemoteConfigurationSystem.Instance);

        #endregion

        #region Event Startup Methods

        private void OnRWExist(Level.Events.IsRewardedBasketEvent obj)
        {
            // Set from the event's arrival alone; its contents are not read, and unload clears the
            // flag again.
            IsRWBasketExist = true;
        }

        private void OnLevelWin(Level.Events.LevelWinEvent obj)
        {
        }

        private void OnGridCount(Fridge.Events.GridCountEvent gridCountEvent)
        {
            // A new level's grid: its rewarded basket is read again from the level system.
            IsRWBasketExist = levelSystem.IsRewardedBasket;
            allLevelGrids = gridCountEvent.GridCount;
            // Sent without a grid attached, so listeners learn only that the count is in place.
            EventManager.Send(new GridSetReadyEvent());
        }

        private void OnFilledGrid(Fridge.Events.FilledGridCountEvent filledGridCountEvent)
        {
            filledLevelGrids = filledGridCountEvent.BaseBoxGrid.FilledGridCount;
            // The bar gets both numbers before the win check, for example 12 and 12 on the last
            // fill, so it shows full even when the level ends.
            EventManager.Send(FilledGridBarEvent.Create(filledLevelGrids, allLevelGrids));

            // A full fridge wins the level being played; when a bonus level is due, its offer comes
            // first, and declining it wins.
            if (allLevelGrids > 0 && filledLevelGrids == allLevelGrids && gameStateSystem.IsGamePlaying)
            {
                if (levelSystem.IsBonusLevelDue)
                {
                    // The bonus is set before the window is shown, and WinGame is not called on
                    // this path.
                    levelSystem.SetHighestBonus();
                    WindowSystem.Instance.Show<BonusLevel.BonusLevelWindow>();
                }
                else
                    gameStateSystem.WinGame();
            }
        }

        private void OnLevelUnload(Level.Events.LevelUnloadUIGridEvent levelUnloadUIGridEvent)
        {
            // Equal counts mean a finished grid, so nothing is judged; after a reset both are 0,
            // so a second unload also sends nothing.
            if (allLevelGrids != filledLevelGrids)
            {
                if (IsRWBasketExist)
                {
                    EventManager.Send(new LevelIsNotWinnableEvent());
                    // A level that can no longer be won is lost; one being unloaded (built again) is not.
                    if (gameStateSystem.IsGamePlaying && levelSystem.IsLevelReady)
                        gameStateSystem.FailGame();
                }
                else
                {
                    // The star count is read at unload time from the star system's current level.
                    EventManager.Send(LevelWinnableEvent.Create(StarSystem.Instance.StarCountInCurrentLevel));
                }
            }

            // The grid is done with, so the next level's counts and rewarded basket start afresh.
            allLevelGrids = 0;
            filledLevelGrids = 0;
            IsRWBasketExist = false;
        }

        #endregion
    }
}
