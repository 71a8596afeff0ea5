/*
 * Runs the basket row: dragging raises the basket nearest the finger, and releasing asks the level
 * for one of that basket's pieces. Level load takes the basket list from the event and hooks the
 * input system's handlers, which level unload removes again. Releasing over the basket the drag
 * started on bounces it and starts the level's coroutine for its object, while releasing with no
 * basket under the finger shakes the whole row. Pick, place and take-back events track which
 * basket a piece in hand came from, so a returned piece adds one to that basket's count. Box
 * events move the row out of the way and block input, and a 0.45 s lock after each release stops
 * rapid repeats.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Input;
using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Level.Events;
using LanroTra.Level.UI.Grid;
using LanroTra.Systems.Levels;
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.GameStates;
using LanroTra.InputControl.Events;
using LanroTra.UI.UIGrid.Events;
using Code.Scripts.Fridge.Events;
using LanroTra.Fridge.Events;
using LanroTra.Systems.GameStates.Events;
using LanroTra.UI.Events;
using LanroTra.UI.Tutorial;
using DG.Tweening;
using LanroTra.Systems;

namespace LanroTra.Baskets
{
    public class BasketManager : MonoBehaviour
    {
        /// <summary>
        /// Replaced on each level load; every loop and lookup in this class reads it.
        /// </summary>
        public List<BasketController> BasketControllers;
        public float speed;
        public int QueueIndex;

        private InputSystem inputSystem;

        private Vector3 pivotPoint;
        /// <summary>
        /// Last screen position from a drag, used to find the nearest basket.
        /// </summary>
        private Vector3 currentPoint;
        private bool touch;
        /// <summary>
        /// isGameEnded blocks raising and lowering baskets unless isTutorialSecond is set.
        /// </summary>
        private bool isGameEnded = false, isTutorial = false, isTutorialSecond = false, despawnToggle = false;
        private GameStateSystem gameStateSystem;
        private LevelSystem levelSystem;
        private ObjectGridDataContainer objectGridDataContainer;

        /// <summary>
        /// selectedBasket is the basket raised when the drag began, upBasket the one now under the
        /// finger, and pickedBasket the one whose piece is in hand until it is placed or returned.
        /// </summary>
        private BasketController downBasket, upBasket, selectedBasket, pickedBasket;
        /// <summary>
        /// Maps each placed piece to its source basket so taking it out of a box credits that
        /// basket; placing the same GameObject again overwrites its entry.
        /// </summary>
        private readonly Dictionary<GameObject, BasketController> placedObjectBaskets = new Dictionary<GameObject, BasketController>();
        private Vector3 basePosition;
        private Vector3 baseScale;

        /// <summary>
        /// isBoxInTransition is true while the box is moved or a tutorial runs, and
        /// isBasketInputLocked for 0.45 s after a release; either makes OnDrag ignore input and
        /// OnUp return early.
        /// </summary>
        private bool isBoxInTransition, isBasketInputLocked;
        /// <summary>
        /// Enabled while dragging and disabled on every release.
        /// </summary>
        [SerializeField] private Collider boxCollider;

        private void Awake()
        {
            // Cached in Awake because OnDisable also needs inputSystem to remove the input
            // handlers.
            inputSystem = InputSystem.Instance;
            gameStateSystem = GameStateSystem.Instance;
            levelSystem = LevelSystem.Instance;
        }
        
        private void OnEnable()
        {        
            EventManager.RegisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.RegisterHandler<LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggleSpawn);
            EventManager.RegisterHandler<BoxControlInputEvent>(OnBoxInput);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.RegisterHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.RegisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFail);
            EventManager.RegisterHandler<TutorialEvent>(OnTutorial);
            EventManager.RegisterHandler<TutorialStateEnded>(OnTutorialStateEnded);
            EventManager.RegisterHandler<ObjectPickEvent>(OnObjectPick);
            EventManager.RegisterHandler<ResetToInventoryEvent>(OnResetToInventory);
            EventManager.RegisterHandler<TakeObjectFromBoxEvent>(OnTakeObjectFromBox);
            EventManager.RegisterHandler<ObjectSpawnEvent>(OnObjectSpawn);
            // Records basePosition, which the box reset, ready and unready moves are measured
            // from.
            SetPosition();
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggleSpawn);
            // Input handlers are added on level load rather than here, so they are removed in this
            // method as well; removing a delegate that was never added has no effect.
            inputSystem.OnPanExecuting -= OnDrag;
            inputSystem.OnPanEnded -= OnDragEnd;
            inputSystem.OnDown -= OnDown;
            inputSystem.OnUp -= OnUp;
            EventManager.UnregisterHandler<BoxControlInputEvent>(OnBoxInput);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.UnregisterHandler<BoxReadyEvent>(OnBoxReady);
            EventManager.UnregisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFail);
            EventManager.UnregisterHandler<TutorialEvent>(OnTutorial);
            EventManager.UnregisterHandler<TutorialStateEnded>(OnTutorialStateEnded);
            EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPick);
            EventManager.UnregisterHandler<ResetToInventoryEvent>(OnResetToInventory);
            EventManager.UnregisterHandler<TakeObjectFromBoxEvent>(OnTakeObjectFromBox);
            EventManager.UnregisterHandler<ObjectSpawnEvent>(OnObjectSpawn);
        }
        
        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            BasketControllers = levelLoadUIGridEvent.BasketData;
            // A new level is played again, whatever the last one ended with.
            isGameEnded = false;
            if (levelSystem.TryGetUIGridById(levelLoadUIGridEvent.GridID, out UIGrid uiGrid))
            {
                objectGridDataContainer = uiGrid.ObjectDataContainer;
                // Input is hooked only when the grid is found; a load without a matching grid
                // still replaces the basket list but leaves input off.
                inputSystem.OnPanExecuting += OnDrag;
                inputSystem.OnPanEnded += OnDragEnd;
                inputSystem.OnDown += OnDown;
                inputSystem.OnUp += OnUp;
            }
        }

        private void OnLevelUnload(LevelUnloadUIGridEvent levelUnloadUIGridEvent)
        {
            if(levelSystem.TryGetUIGridById(levelUnloadUIGridEvent.GridID, out UIGrid uiGrid))
            {
                objectGridDataContainer = null;
                inputSystem.OnPanExecuting -= OnDrag;
                inputSystem.OnPanEnded -= OnDragEnd;
                inputSystem.OnDown -= OnDown;
                inputSystem.OnUp -= OnUp;
            }
        }

        private void OnDrag(Vector2 delta)
        {
            if (isBasketInputLocked || isBoxInTransition) return;
            boxCollider.enabled = true;
            currentPoint = delta;

            // FindOnBasket sets upBasket to the first raised basket, or to null when none is
            // raised.
            if(upBasket == null) FindOnBasket();

            // Game end or the finger leaving the input area lowers every basket and stops the drag
            // from selecting anything.
            if (isGameEnded || inputSystem.fingerOut)
            {
                BasketPick(null);
                BasketUnpick(null);
                return;
            }

            if(currentPoint != null)
                if(BasketControllers.Count > 0)
                {
                    // The first drag frame raises the nearest basket; later frames compare the
                    // nearest with the selected one. Example: a drag starts near A, so A rises;
                    // the finger moves nearer B, so A is lowered and selectedBasket cleared; the
                    // next frame selects and raises B.
                    if (selectedBasket == null)
                    {
                        selectedBasket = ClosestBasketController(currentPoint);
                        BasketPick(selectedBasket);
                    }
                    else
                    {
                        upBasket = ClosestBasketController(currentPoint);
                        if (selectedBasket != null)
                        {
                            if (upBasket != selectedBasket)
                            {
                                BasketUnpick(selectedBasket);
                                selectedBasket = null;
                            }
                            else
                            {
                                // BasketPick returns at once if the basket is already raised, so
                                // repeated frames do not restart its tweens.
                                BasketPick(selectedBasket);
                            }
                        }
                        else
                        {
                            BasketUnpick(null);
                        }
                    }
                }
        }

        private void OnToggleSpawn(ToggleSpawnEvent toggleSpawnEvent)
        {
            despawnToggle = toggleSpawnEvent.IsDespawnAvalible;
        }

        private void OnDragEnd(Vector2 pos)
        {
            // The end of a pan is handled as a release.
            OnUp(pos);
        }

        private void OnUp(Vector2 delta)
        {
            boxCollider.enabled = false;

            if (currentPoint != null)
                if(BasketControllers.Count > 0)
                {
                    if (isGameEnded)
                    {
                        BasketPick(null);
                        BasketUnpick(null);
                    }
                    else
                    {
                        // Releases during the lock or a box move are ignored.
                        if (isBasketInputLocked || isBoxInTransition) return;
                        // An empty DOTween sequence of 0.45 s serves as the timer that lifts the
                        // lock.
                        isBasketInputLocked = true;
                        DOTween.Sequence().AppendInterval(.45f).OnComplete(() =>
                        {
                            isBasketInputLocked = false;
                        });
                        // Lowers every raised basket before reacting to the release.
                        BasketUnpick(null);
                        if (selectedBasket != null && upBasket != null)
                        {
                            if (selectedBasket == upBasket)
                            {
                                // Grows the basket to 1.75 and back, two yoyo loops of 0.2 s each.
                                selectedBasket.transform.DOScale(Vector3.one * 1.75f, .2f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InQuart);
                                // Starts, on this manager, the coroutine that the current level's
                                // ObjectLevelData returns for this basket's object ID and this
                                // basket.
                                StartCoroutine(levelSystem.CurrentLevel.GetData<ObjectLevelData>(levelSystem.CurrentLevelID).GetBasketObject(upBasket.GetObjectID()).GetBasketObject(upBasket));
                            }
                        }

                        // With no basket under the finger, every basket squashes to 1.5 in x and z
                        // and springs back.
                        if(upBasket == null)
                        {
                            for (int i = 0; i < BasketControllers.Count; i++)
                            {
                                BasketControllers[i].transform.DOScaleX(1.5f, .2f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InSine);
                                BasketControllers[i].transform.DOScaleZ(1.5f, .2f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InSine);
                            }
                        }
                                
                        // Cleared on each accepted release, so the next drag starts a fresh
                        // selection.
                        selectedBasket = null;
                    }
                }
        }

        private void OnDown(Vector2 pso)
        {
            
        }

        /// <summary>
        /// A box drag moves the row to the given location and blocks basket input until the box is
        /// reset or ready.
        /// </summary>
        private void OnBoxInput(BoxControlInputEvent boxControlInputEvent)
        {
            transform.position = boxControlInputEvent.newLocation;
            isBoxInTransition = true;
        }

        private void OnBoxReset(BoxControlResetEvent boxControlResetEvent)
        {
            // Snaps back at once, whereas OnBoxReady tweens back over 0.2 s.
            transform.position = basePosition;
            isBoxInTransition = false;
        }
        private void OnBoxReady(BoxReadyEvent boxReadyEvent)
        {
            transform.DOMove(basePosition, .2f).SetEase(Ease.OutQuart);
            isBoxInTransition = false;
        }

        private void OnBoxUnready(BoxUnreadyEvent boxUnreadyEvent)
        {
            // Drops the row 15 units below its base position over 0.2 s.
            transform.DOMove(basePosition + new Vector3(0f, -15f, 0f), .2f).SetEase(Ease.OutQuart);
            isBoxInTransition = true;
        }

        private void SetPosition()
        {
            basePosition = transform.position;
        }

        /// <summary>
        /// Remembers the basket whose piece is in hand; a piece still held from another pick goes
        /// back to its basket.
        /// </summary>
        private void OnObjectPick(ObjectPickEvent objectPickEvent)
        {
            if (pickedBasket != null)
                pickedBasket.SetInLevelCount(pickedBasket.BasketObjectData.InLevelCount + 1);
            // Find returns null when no basket's first piece equals the picked object, so a piece
            // picked from elsewhere has no basket to credit later.
            pickedBasket = BasketControllers.Find(basket => basket.GetBasketObject() == objectPickEvent.GetObject());
        }

        /// <summary>
        /// The piece in hand goes back to its basket.
        /// </summary>
        private void OnResetToInventory(ResetToInventoryEvent resetToInventoryEvent)
        {
            if (pickedBasket != null)
                pickedBasket.SetInLevelCount(pickedBasket.BasketObjectData.InLevelCount + 1);
            pickedBasket = null;
        }

        /// <summary>
        /// A piece taken out of a box goes back to the basket it was taken from.
        /// </summary>
        private void OnTakeObjectFromBox(TakeObjectFromBoxEvent takeObjectFromBoxEvent)
        {
            // The null check also covers a mapped basket that has since been destroyed, since
            // Unity objects compare equal to null once destroyed.
            if (placedObjectBaskets.TryGetValue(takeObjectFromBoxEvent.objectToSpawn, out BasketController basket) && basket != null)
                basket.SetInLevelCount(basket.BasketObjectData.InLevelCount + 1);
        }

        /// <summary>
        /// The placed piece is known to come from the picked basket; once every basket is empty, the
        /// baskets' grid is done with.
        /// </summary>
        private void OnObjectSpawn(ObjectSpawnEvent objectSpawnEvent)
        {
            if (pickedBasket != null)
                placedObjectBaskets[objectSpawnEvent.placedObject] = pickedBasket;
            // Cleared after placing so the next ObjectPickEvent or ResetToInventoryEvent does not
            // credit this basket again.
            pickedBasket = null;
            // A rewarded basket whose ad is not watched hands out nothing.
            if (BasketControllers.All(basket => basket.BasketObjectData.InLevelCount <= 0 || basket.canWatchRewardedVideo))
                EventManager.Send(LevelUnloadUIGridEvent.Create(levelSystem.CurrentLevelNumber));
        }

        /// <summary>
        /// Given null, lowers every raised basket, just as BasketUnpick(null) does; given a basket,
        /// raises it unless it is already raised. After the game ends, only the second tutorial
        /// stage may still move baskets.
        /// </summary>
        private void BasketPick(BasketController basketController)
        {
            if (isGameEnded && !isTutorialSecond) return;
            if (basketController == null)
            {
                for(int i = 0; i< BasketControllers.Count; i++)
                {
                    if (BasketControllers[i].isOn)
                    {
                        BasketControllers[i].isOn = false;
                        BasketScaleDown(BasketControllers[i]);
                    }
                }
            }
            else
            {
                if (!basketController.isOn)
                {
                    basketController.isOn = true;
                    BasketScaleUp(basketController);
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Given a basket, lowers it only if it is raised; given null, lowers every raised basket.
        /// </summary>
        private void BasketUnpick(BasketController basketController)
        {
            if (isGameEnded && !isTutorialSecond) return;
            if (basketController == null)
            {
                for (int i = 0; i < BasketControllers.Count; i++)
                {
                    if (BasketControllers[i].isOn)
                    {
                        BasketControllers[i].isOn = false;
                        BasketScaleDown(BasketControllers[i]);
                    }
                }
            }
            else
            {
                if (basketController.isOn)
                {
                    basketController.isOn = false;
                    BasketScaleDown(basketController);
                }
                else
                {
                    return;
                }
            }
        }

        private void BasketScaleUp(BasketController basketController)
        {
            // A raised basket sits at scale 1.5 and local y 0.75; BasketScaleDown brings it back
            // to scale 1 and y 0, both over 0.2 s.
            basketController.transform.DOScale(Vector3.one * 1.5f, .2f).SetEase(Ease.OutSine);
            basketController.transform.DOLocalMoveY(.75f, .2f).SetEase(Ease.OutSine);
        }

        private void BasketScaleDown(BasketController basketController)
        {
            basketController.transform.DOScale(Vector3.one, .2f).SetEase(Ease.InOutSine);
            basketController.transform.DOLocalMoveY(0, .2f).SetEase(Ease.InOutSine);
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            // Clearing every key flag after a win means SetInLevelCount can no longer pay out a
            // key.
            isGameEnded = true;

            for (int i = 0; i < BasketControllers.Count; i++)
            {
                BasketControllers[i].SetKeyBasket(false);
            }
        }

        private void OnGameFail(GameFailedEvent gameFailedEvent)
        {
        }

        private void OnTutorial(TutorialEvent tutorialEvent)
        {
            // An active tutorial blocks basket input through isBoxInTransition; ending it also
            // unblocks input and resets isTutorialSecond.
            isTutorial = tutorialEvent.isActive;
            isBoxInTransition = isTutorial;
            if (tutorialEvent.isActive == false)
                isTutorialSecond = false;
        }
        
        private void OnTutorialStateEnded(TutorialStateEnded tutorialStateEnded)
        {
            isTutorialSecond = true;
        }

        /// <summary>
        /// Casts a ray from the main camera through the screen point onto the z = 0 plane and
        /// returns the basket nearest the hit; on a tie the earlier basket stays chosen, and an
        /// empty list returns null.
        /// </summary>
        private BasketController ClosestBasketController(Vector3 point)
        {
            float closestDistance = float.MaxValue;
            BasketController finalConveyor = null;

            Plane plane = new Plane(Vector3.forward, 0);
            for (int i = 0; i < BasketControllers.Count; i++)
            {
                Ray ray = Camera.main.ScreenPointToRay(point);
                plane.Raycast(ray, out float distance);
                float basketDistance = Vector3.Distance(ray.GetPoint(distance), BasketControllers[i].transform.position);
                if (basketDistance < closestDistance)
                {
                    closestDistance = basketDistance;
                    finalConveyor = BasketControllers[i];
                }
            }

            return finalConveyor;
        }

        /// <summary>
        /// Returns the first raised basket in list order and stores it in upBasket.
        /// </summary>
        private BasketController FindOnBasket()
        {
            for (int i = 0; i < BasketControllers.Count; i++)
            {
                if (BasketControllers[i].isOn)
                {
                    upBasket = BasketControllers[i];
                    return upBasket;
                }
            }
            upBasket = null;
            return upBasket;
        }
    }
}
