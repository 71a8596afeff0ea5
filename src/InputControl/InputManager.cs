/*
 * Raycasts each touch start from the main camera and turns the hit into a box or grid event. Taps
 * are dropped while the box buttons are active, when the nearest hit is tagged "BoxObject", or
 * once the game is won or failed. A hit under a BoxConroller either sends a BoxControlResetEvent
 * or picks the box and sends a BoxOpenEvent. A hit under a BaseBoxGrid sends a BoxGridInputEvent
 * instead. The gating flags are kept current by the other handlers registered in OnEnable, and a
 * level load clears them.
 */
using System.Linq;
using Code.Scripts.Fridge.Events;
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Input;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.UIGrid.Buttons;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.InputControl
{
    public class InputManager : MonoBehaviour
    {
        #region Variables
        /// <summary>
        /// Public, so Unity serializes it and it can be set in the Inspector; it is the grid passed
        /// with every BoxOpenEvent this class sends.
        /// </summary>
        public BaseBoxGrid GlobalBaseBoxGrid;
        #endregion
        private void Awake()
        {
        }

        private LanroTra.Systems.Input.InputSystem inputSystem;
        /// <summary>
        /// Mirrors the last ButtonsActiveEvent; while true, OnTouch returns before it even
        /// raycasts, and a level load sets it back to false.
        /// </summary>
        private bool IsBoxActive;
        /// <summary>
        /// Set by a win or a failure and cleared by a level load; while true, box and grid taps are
        /// ignored.
        /// </summary>
        private bool isGameEnded;
        private bool IsBoxInTransition;
        private bool IsFridgeOpen;
        /// <summary>
        /// Set back to zero whenever a box becomes ready or unready.
        /// </summary>
        private Vector3 prePos;

        #region Events
        private GameStateSystem gameStateSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;
        private ButtonManager buttonManager;
        #endregion
        #region Properties
        /// <summary>
        /// Looks the system up on first use and caches it; the lookup is repeated on each access
        /// while it is still null.
        /// </summary>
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

        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null)
                {
                    _levelSystem = Gybe.GetSystem<LevelSystem>();
                }
                return _levelSystem;
            }
        }

        #endregion
        #region Standarts
        /// <summary>
        /// Every handler registered here has a matching unregister in OnDisable, so a disabled
        /// manager receives no events.
        /// </summary>
        private void OnEnable()
        {
            LeanTween.init(6400);
            inputSystem = Gybe.GetSystem<LanroTra.Systems.Input.InputSystem>();
            // The ButtonManager lookup runs once, a quarter second after enabling, so
            // buttonManager is null until then.
            LeanTween.delayedCall(0.25f, () => buttonManager = FindObjectOfType<ButtonManager>());
            EventManager.RegisterHandler<ButtonsActiveEvent>(OnButtonsActive);
            EventManager.RegisterHandler<InputTouchStartEvent>(OnTouch);
            EventManager.RegisterHandler<InputTouchOutEvent>(ResetOnOut);
            EventManager.RegisterHandler<RewardedBoxAdNotReadyOrNotFullyWatchedEvent>(OnRewardedBoxAdNotReady);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.RegisterHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.RegisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.RegisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFail);

        }
        private void OnDisable()
        {
            LeanTween.init(6400);
            EventManager.UnregisterHandler<ButtonsActiveEvent>(OnButtonsActive);
            EventManager.UnregisterHandler<InputTouchStartEvent>(OnTouch);
            EventManager.UnregisterHandler<InputTouchOutEvent>(ResetOnOut);
            EventManager.UnregisterHandler<RewardedBoxAdNotReadyOrNotFullyWatchedEvent>(OnRewardedBoxAdNotReady);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.UnregisterHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.UnregisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.UnregisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFail);

        }
        #endregion
        private void OnButtonsActive(ButtonsActiveEvent buttonsActiveEvent)
        {
            IsBoxActive = buttonsActiveEvent.IsActive;
        }

        /// <summary>
        /// The order of checks matters: a hit tagged "BoxObject" is dropped even before the
        /// game-ended check, and a box hit never falls through to the grid branch.
        /// </summary>
        private void OnTouch(InputTouchStartEvent inputTouchStartEvent)
        {
            Vector2 pos = inputTouchStartEvent.Position;

            if (IsBoxActive)
            {
                return;
            }

            // Physics.Raycast with no distance limit reports the nearest collider along the ray,
            // so only the frontmost object decides the outcome.
            Ray ray = Camera.main.ScreenPointToRay(pos);
            if (!Physics.Raycast(ray, out RaycastHit hit))
            {
                return;
            }

            #region Box System
            if (hit.collider.tag.Equals("BoxObject"))
            {
                return;
            }

            if (isGameEnded)
            {
                return;
            }

            // A tap on a shelf box sends it into the fridge's slot while no other box is there; a
            // tap on the box in the fridge sends it back.
            BoxConroller box = hit.collider.GetComponentInParent<BoxConroller>();
            // Example: box A sits in the fridge (IsBoxActive); tapping A resets it, while tapping
            // box B does nothing because A is active. IsBoxPicked is set before the event is sent,
            // so a second quick tap on another box is refused before the first box becomes active.
            if (box != null)
            {
                if (box.IsBoxActive)
                {
                    EventManager.Send(BoxControlResetEvent.Create());
                }
                else if (!FindObjectsOfType<BoxConroller>().Any(other => other.IsBoxActive || other.IsBoxPicked))
                {
                    box.IsBoxPicked = true;
                    EventManager.Send(BoxOpenEvent.Create(box, GlobalBaseBoxGrid));
                }

                return;
            }
            #endregion

            // A tap on a side of a box grid, or on an object placed in one, goes to the placing, with
            // the hit and the side it came through.
            BaseBoxGrid boxGrid = hit.collider.GetComponentInParent<BaseBoxGrid>();
            if (boxGrid != null)
            {
                // Uses the SideController on the hit collider itself when it has one; otherwise
                // the grid works out the side from the hit point.
                SideController side = hit.collider.TryGetComponent(out SideController hitSide) ? hitSide : boxGrid.GetSideController(hit.point);
                EventManager.Send(BoxGridInputEvent.Create(boxGrid, hit.point, InputSystem.FINGER_ID,
                    new BoxGridInput { hit = hit, currentSide = side }));
            }

        }

        /// <summary>
        /// Wraps the position in an InputTouchOutEvent and hands it to ResetOnOut, the same handler
        /// that receives real touch-out events.
        /// </summary>
        private void OnReset(Vector2 pos)
        {
            ResetOnOut(InputTouchOutEvent.Create(pos));
        }

        private void ResetOnOut(InputTouchOutEvent inputTouchOutEvent)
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
            prePos = Vector3.zero;
        }
        private void OnBoxUnready(BoxUnreadyEvent boxUnreadyEvent)
        {
            prePos = Vector3.zero;
        }
        /// <summary>
        /// A new level reopens input: both gating flags are cleared, whatever the last level left
        /// them at.
        /// </summary>
        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            IsBoxActive = false;
            isGameEnded = false;

        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            isGameEnded = true;
        }
        private void OnGameFail(GameFailedEvent gameFailedEvent)
        {
            isGameEnded = true;
        }
    }
}
