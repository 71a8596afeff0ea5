/*
 * Turns pointer and drag callbacks from an input canvas into C# events and event-system messages
 * for the game. Start loads the canvas prefab from Resources and gives it this system. Input is
 * only passed on between a level-loaded and a level-unloaded event. The first tap or drag start in
 * each level sends a FirstInputEvent.
 */
using System;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.Levels.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.Input
{
    [DisallowMultipleComponent]
    public class InputSystem : BaseSystem<InputSystem>
    {
        /// <summary>
        /// The one finger whose touches are taken; the input canvas prefab's Resources path; its
        /// sorting on screen.
        /// </summary>
        public const int FINGER_ID = 0;
        private const string INPUT_CANVAS_PATH = "InputCanvas";
        public const string SORTING_LAYER_ID = "Default";
        public const int ORDER_IN_LAYER = 100;

        public event UnityAction<Vector2> OnPanBegan;
        public event UnityAction<Vector2> OnPanExecuting;
        public event UnityAction<Vector2> OnPanEnded;
        public event UnityAction<Vector2> OnTap;
        public event UnityAction<Vector2> OnDown;
        public event UnityAction<Vector2> OnUp;
        /// <summary>
        /// A drag that ends lower on the screen than it began, by more than SWIPE_DISTANCE.
        /// </summary>
        public event UnityAction<Vector2> OnSwipeDown;
        private const float SWIPE_DISTANCE = 50f;
        /// <summary>
        /// Holds the value given to the last DragStart, so DragEnd can measure the vertical travel.
        /// </summary>
        private Vector2 dragStartPoint;

        /// <summary>
        /// This reads the canvas that Start sets, so it only has a value after Start has run.
        /// </summary>
        public bool IsEnabled => inputCanvas.isActiveAndEnabled;

        /// <summary>
        /// True once the finger has been lifted, until it touches again.
        /// </summary>
        public bool fingerOut { get; private set; } = true;

        public GraphicRaycaster raycaster;
        
        private InputCanvas _inputCanvas;

        private InputCanvas inputCanvas => _inputCanvas;

        /// <summary>
        /// Both are reset by level events: canGetInput gates every handler, and isFirstInputGiven
        /// makes FirstInputCheck fire once per level.
        /// </summary>
        private bool isFirstInputGiven, canGetInput;


        public override void Initialize()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            
        }

        protected override void Start()
        {
            // The prefab is a child of this system, so it shares this object's lifetime.
            var inputCanvasObject = Object.Instantiate(Resources.Load<InputCanvas>(INPUT_CANVAS_PATH).gameObject, transform);
            _inputCanvas = inputCanvasObject.GetComponent<InputCanvas>();
            _inputCanvas.SetCanvasProperties(this);
        }

        public override void DeInitialize()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);

        }

        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            isFirstInputGiven = false;
            canGetInput = true;
        }

        private void OnLevelUnloaded(LevelUnloadedEvent levelUnloadedEvent)
        {
            canGetInput = false;
        }
        
        public void PointerDown(Vector2 point)
        {
            // fingerOut changes before the gate, so it follows the finger even while input is
            // blocked between levels.
            fingerOut = false;
            if(!canGetInput)
                return;
            
            InvokeActions(OnDown, point);
            EventManager.Send(InputTouchStartEvent.Create(point));
        }

        public void PointerUp(Vector2 point)
        {
            fingerOut = true;
            if(!canGetInput)
                return;
            
            InvokeActions(OnUp, point);
            EventManager.Send(InputTouchOutEvent.Create(point));
        }

        public void PointerClick(Vector2 point)
        {
            if(!canGetInput)
                return;
            
            FirstInputCheck();
            InvokeActions(OnTap, point);
        }

        public void DragStart(Vector2 delta)
        {
            if(!canGetInput)
                return;
            
            FirstInputCheck();
            dragStartPoint = delta;
            InvokeActions(OnPanBegan, delta);
        }

        public void DragExecuting(Vector2 delta)
        {
            if(!canGetInput)
                return;
            
            InvokeActions(OnPanExecuting, delta);
        }

        public void DragEnd(Vector2 delta)
        {
            if(!canGetInput)
                return;
            
            InvokeActions(OnPanEnded, delta);
            // Only the y values are compared. For example, a start y of 300 and an end y of 240
            // give 60, which is over 50 and counts as a swipe down. Upward drags give a negative
            // value and never count.
            if (dragStartPoint.y - delta.y > SWIPE_DISTANCE)
                InvokeActions(OnSwipeDown, delta);
        }

        private void InvokeActions(UnityAction<Vector2> action, Vector2 point)
        {
            action?.Invoke(point);
        }

        void FirstInputCheck()
        {
            if (isFirstInputGiven)
                return;

            isFirstInputGiven = true;
            // The flag sent is true when the game is not yet playing at the first input. Pointer
            // down and pointer up never reach this check; only taps and drag starts do.
            EventManager.Send(FirstInputEvent.Create(!GameStates.GameStateSystem.Instance.IsGamePlaying));
        }
    }
}
