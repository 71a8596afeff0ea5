/*
 * Keeps a flag that holds off interstitials and exposes it through IsInterBlocked. The flag is
 * raised when a level loads and cleared by a LeanTween delayed call after 3 seconds. A
 * BoxControlInputEvent that arrives while the flag is clear raises it again for 2.3 seconds. The
 * game-state flag is cleared on level load, win and failure. Handlers are registered in OnEnable
 * and removed in OnDisable.
 */
using System.Collections;
using DG.Tweening;
using System;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine.UI;
using UnityEngine;
using LanroTra.Systems.GameStates;
using UnityEngine.SceneManagement;
using LanroTra.Systems.Input;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.InputControl.Events;

namespace LanroTra.Inter
{
    public class InterstitalManager : MonoBehaviour
    {
        #region Variables
        private bool isFirstBox;
        private bool isInterBlocked;
        #endregion

        #region Properties

        private LevelSystem _levelSystem;

        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null)
                {
                    _levelSystem =
                        Gybe.GetSystem<
                            LevelSystem>();
                }

                return _levelSystem;
            }
        }

        private LanroTra.Systems.Input.InputSystem _inputSystem;

        /// <summary>
        /// Looks the system up on first access and caches it, retrying while it is still null.
        /// </summary>
        private LanroTra.Systems.Input.InputSystem inputSystem
        {
            get
            {
                if (_inputSystem == null)
                {
                    _inputSystem =
                        Gybe.GetSystem<
                            LanroTra.Systems.Input.InputSystem>();
                }

                return _inputSystem;
            }
        }

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                {
                    _remoteConfigurationSystem =
                        Gybe.GetSystem<RemoteConfigurationSystem>();
                }

                return _remoteConfigurationSystem;
            }
        }

        #endregion

        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<BoxControlInputEvent>(OnBoxControl);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFail);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<BoxControlInputEvent>(OnBoxControl);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFail);
        }

        /// <summary>
        /// Starts each level blocked, so box moves in its first 3 seconds never start the timer.
        /// </summary>
        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            isGamePlaying = false;
            isFirstBox = true; ;
            isInterBlocked = true;
            LeanTween.delayedCall(3, () => isInterBlocked = false);
        }


        /// <summary>
        /// Ignored while blocked. Otherwise any running Timer is stopped by name, which matches how
        /// it is started, and then restarted. Example: a box move at t=10 s blocks until about
        /// t=12.3 s, and moves in between are dropped.
        /// </summary>
        private void OnBoxControl(BoxControlInputEvent boxControlInputEvent)
        {
            if (isInterBlocked)
                return;


            StopCoroutine(nameof(Timer));
            StartCoroutine(nameof(Timer));
        }

        /// <summary>
        /// Raises the flag at once and schedules the 2.3 s clear; the half-second wait only keeps
        /// the coroutine alive.
        /// </summary>
        IEnumerator Timer()
        {
            isInterBlocked = true;

            LeanTween.delayedCall(2.3f, () => isInterBlocked = false);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Reads the remote config value anew on every access, so a changed config applies without
        /// caching.
        /// </summary>
        bool boxReturnInter => remoteConfigurationSystem
            .GetBool(RemoteConfigKeys.BOX_INTER_AD_STATUS);

        /// <summary>
        /// Cancels LeanTween work tied to this object, then blocks again and schedules a new 2.3 s
        /// clear.
        /// </summary>
        private void ResetTimer(Vector2 pos)
        {
            isInterBlocked = true;
            LeanTween.cancel(gameObject);
            LeanTween.delayedCall(2.3f, () => isInterBlocked = false);

        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            isGamePlaying = false;
        }
        private void OnGameFail(GameFailedEvent gameFailedEvent)
        {
            isGamePlaying = false;
        }
        /// <summary>
        /// NonSerialized, so Unity neither saves it nor shows it in the Inspector.
        /// </summary>
        [NonSerialized] private float time = 0;

        /// <summary>
        /// Cleared on level load, win and failure.
        /// </summary>
        private bool isGamePlaying;

        /// <summary>
        /// While true, no interstitial is shown: just after a level loads and after a box is moved.
        /// </summary>
        public bool IsInterBlocked => isInterBlocked;
    }
}
