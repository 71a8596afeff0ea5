using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.Grid.Events;
using LanroTra.Level;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.Grid
{
    public class LevelGridManager : MonoBehaviour
    {
        #region Variables Serialized in Unity

        [SerializeField] private Fridge.FridgeConroller fridgeController;

        #endregion
        #region Private Fields

        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private int allLevelGrids;
        private int filledLevelGrids;
        private List<BaseBoxGrid> baseboxGrids;
        private GameStateSystem gameStateSystem;
        private LevelSystem levelSystem;
        private bool IsRWBasketExist;

        #endregion

        #region MonoBehaviours

        private void Awake()
        {
            gameStateSystem = GameStateSystem.GetSystem();
            levelSystem = LevelSystem.GetSystem();
            // Needs fridgeController assigned in the inspector, or Awake throws.
            baseboxGrids = fridgeController.BaseBoxGridsList;
            // Seeds the flag from the level system; OnRWExist can only set it to true, never back
            // to false.
            IsRWBasketExist = levelSystem.IsRewardedBasket;
        }

        private void OnEnable()
        {
            EventSystem.AddListener<Level.Events.LevelUnloadUIGridEvent>(OnLevelUnload);
            EventSystem.AddListener<Fridge.Events.FilledGridCountEvent>(OnFilledGrid);
            EventSystem.AddListener<Fridge.Events.GridCountEvent>(OnGridCount);
            EventSystem.AddListener<Level.Events.LevelWinEvent>(OnLevelWin);
            EventSystem.AddListener<Level.Events.IsRewardedBasketEvent>(OnRWExist);
        }

        private void OnDisable()
        {
            EventSystem.RemoveListener<Level.Events.LevelUnloadUIGridEvent>(OnLevelUnload);
            EventSystem.RemoveListener<Fridge.Events.FilledGridCountEvent>(OnFilledGrid);
            EventSystem.RemoveListener<Fridge.Events.GridCountEvent>(OnGridCount);
            EventSystem.RemoveListener<Level.Events.LevelWinEvent>(OnLevelWin);
            EventSystem.RemoveListener<Level.Events.IsRewardedBasketEvent>(OnRWExist);
        }
        #endregion


        #region Getter Systems

        private RemoteConfigurationSystem remoteConfigurationSystem =>
            this._remoteConfigurationSystem ?? (this._remoteConfigurationSystem = RemoteConfigurationSystem.GetSystem());

        #endregion

        #region Event Startup Methods

        private void OnRWExist(Level.Events.IsRewardedBasketEvent obj)
        {
            IsRWBasketExist = true;
        }

        private void OnLevelWin(Level.Events.LevelWinEvent obj)
        {
        }

        private void OnGridCount(Fridge.Events.GridCountEvent gridCountEvent)
        {
            // Stores the total before publishing, so GridSetReadyEvent handlers see a grid already
            // sized.
            allLevelGrids = gridCountEvent.AllGridCount;
            // Sent with no box grid, so its BaseBoxGrid property stays unset.
            EventSystem.Publish(new GridSetReadyEvent());
        }

        private void OnFilledGrid(Fridge.Events.FilledGridCountEvent filledGridCountEvent)
        {
            filledLevelGrids = filledGridCountEvent.FilledGridCount;
            // Sends the pair, for example 3 of 8, and the bar works out its own fraction. Before
            // any GridCountEvent the total is 0.
            EventSystem.Publish(FilledGridBarEvent.Create(filledLevelGrids, allLevelGrids));
        }

        private void OnLevelUnload(Level.Events.LevelUnloadUIGridEvent levelUnloadUIGridEvent)
        {
            // Nothing is published when every slot is filled. This includes 0 of 0 when no counts
            // ever arrived.
            if (allLevelGrids != filledLevelGrids)
            {
                // An incomplete grid with a rewarded basket reports not winnable; without one it
                // reports winnable.
                if (IsRWBasketExist)
                {
                    EventSystem.Publish(new LevelIsNotWinnableEvent());
                }
                else
                {
                    EventSystem.Publish(new LevelWinnableEvent());
                }
            }
        }

        #endregion
    }
}
