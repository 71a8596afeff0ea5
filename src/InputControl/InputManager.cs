using System;
using Code.Scripts.Fridge.Events;
using DG.Tweening;
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Data;
using LanroTra.Fridge.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameData.Level.Events;
using LanroTra.Systems.GameControllers;
using LanroTra.Systems.GameData.PlayerPrefs.CustomPlayerPrefs;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.UIGrid.Buttons;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;
using Code.Scripts.Inputs;
using Code.Scripts.Systems.GameStates.Events;
using Code.Scripts.Systems.Safety;
using Code.Scripts.Systems.Save.Events;
using LanroTra.Scripts.Level.Events;

namespace LanroTra.InputControl
{
    /// <summary>
    /// Tracks whether the answer buttons are active and whether the game has ended, resetting both
    /// flags when a level loads.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        #region Variables
        public BaseBoxGrid GlobalBaseBoxGrid;
        #endregion
        private void Awake()
        {
        }

        private LanroTra.Systems.Input.InputSystem inputSystem;
        private bool IsBoxActive;
        private bool isGameEnded;
        private bool IsBoxInTransition;
        private bool IsFridgeOpen;
        private Vector3 prePos;

        #region Events
        private GameStateSystem gameStateSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;
        private ButtonManager buttonManager;
        #endregion
        #region Properties
        /// <summary>
        /// Looked up on first access rather than in OnEnable, so the lookup waits until the
        /// property is actually read.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                {
                    _remoteConfigurationSystem =
                        GameController.Instance.GetSystem<RemoteConfigurationSystem>();
                }

                return _remoteConfigurationSystem;
            }
        }

        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null)
                {
                    _levelSystem = GameController.Instance.GetSystem<LevelSystem>();
                }
                return _levelSystem;
            }
        }

        #endregion
        #region Standarts
        private void OnEnable()
        {
            // The pool size is set again here, before any handler below can start a tween.
            LeanTween.init(6400);
            inputSystem = GameController.Instance.GetSystem<LanroTra.Systems.Input.InputSystem>();
            // The button manager is read a quarter second later, so any code in this class that
            // reads it during that first quarter second after enabling sees null.
            LeanTween.delayedCall(0.25f, () => buttonManager = LevelManager.Instance.DiLevel.BaseQuestionButtons);
            EventManager.Instance.AddEventHandler<ButtonsActiveEvent>(OnButtonsActive);
            EventManager.Instance.AddEventHandler<InputTouchStartEvent>(OnTouch);
            EventManager.Instance.AddEventHandler<InputTouchOutEvent>(ResetOnOut);
            EventManager.Instance.AddEventHandler<RewardedBoxAdNotReadyOrNotFullyWatchedEvent>(OnRewardedBoxAdNotReady);
            EventManager.Instance.AddEventHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.Instance.AddEventHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.Instance.AddEventHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.Instance.AddEventHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.Instance.AddEventHandler<GameWonEvent>(OnGameWon);
            EventManager.Instance.AddEventHandler<GameFailedEvent>(OnGameFail);

        }
        /// <summary>
        /// Every handler added in OnEnable is removed here, one for one, so a disabled or destroyed
        /// object receives no events.
        /// </summary>
        private void OnDisable()
        {
            LeanTween.init(6400);
            EventManager.Instance.RemoveEventHandler<ButtonsActiveEvent>(OnButtonsActive);
            EventManager.Instance.RemoveEventHandler<InputTouchStartEvent>(OnTouch);
            EventManager.Instance.RemoveEventHandler<InputTouchOutEvent>(ResetOnOut);
            EventManager.Instance.RemoveEventHandler<RewardedBoxAdNotReadyOrNotFullyWatchedEvent>(OnRewardedBoxAdNotReady);
            EventManager.Instance.RemoveEventHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.Instance.RemoveEventHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.Instance.RemoveEventHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.Instance.RemoveEventHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.Instance.RemoveEventHandler<GameWonEvent>(OnGameWon);
            EventManager.Instance.RemoveEventHandler<GameFailedEvent>(OnGameFail);

        }
        #endregion
        private void OnButtonsActive(ButtonsActiveEvent buttonsActiveEvent)
        {
            // While the buttons are active, OnTouch returns before doing any raycast.
            IsBoxActive = buttonsActiveEvent.IsActive;
        }

        private void OnTouch(Vector2 pos)
        {
            // Touches are ignored entirely while the answer buttons are active.
            if (IsBoxActive)
            {
                return;
            }

            // Camera.main must resolve to a tagged main camera, or this throws.
            Ray ray = Camera.main.ScreenPointToRay(pos);
            // A touch that hits no collider ends here.
            if (!Physics.Raycast(ray, out RaycastHit hit))
            {
                return;
            }

            #region Box System
            // Touches landing on a collider tagged BoxObject are dropped.
            if (hit.collider.tag.Equals("BoxObject"))
            {
                return;
            }
            #endregion

        }

        private void OnReset(Vector2 pos)
        {
            ResetOnOut(pos);
        }

        private void ResetOnOut(Vector2 pos)
        {
        }

        private void OnRewardedBoxAdNotReady(RewardedBoxAdNotReadyOrNotFullyWatchedEvent obj)
        {
        }

        private void OnBoxReset(BoxControlResetEvent boxControlResetEvent)
        {
        }

        private void OnBoxReady(BoxReadyEvent boxReadyEvent)
        {
            // Ready and unready both clear the stored position, so no earlier position survives a
            // box state change.
            prePos = Vector3.zero;
        }
        private void OnBoxUnready(BoxUnreadyEvent boxUnreadyEvent)
        {
            prePos = Vector3.zero;
        }
        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            // A new level always starts with the buttons inactive and the game not ended, whatever
            // the previous level left behind.
            IsBoxActive = false;
            isGameEnded = false;

        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            // Winning and failing both end the game the same way; only a level load clears the
            // flag.
            isGameEnded = true;
        }
        private void OnGameFail(GameFailedEvent gameFailedEvent)
        {
            isGameEnded = true;
        }
    }
}
