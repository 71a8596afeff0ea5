using System;
using LanroTra.Systems.Levels.Events;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.Input
{
    [DisallowMultipleComponent]
    public class InputSystem : BaseSystem<InputSystem>
    {
        public event UnityAction<Vector2> OnPanBegan;
        public event UnityAction<Vector2> OnPanExecuting;
        public event UnityAction<Vector2> OnPanEnded;
        public event UnityAction<Vector2> OnTap;
        public event UnityAction<Vector2> OnDown;
        public event UnityAction<Vector2> OnUp;

        public bool IsEnabled => inputCanvas.isActiveAndEnabled;
        
        private InputCanvas _inputCanvas;

        private InputCanvas inputCanvas => _inputCanvas;

        private bool isFirstInputGiven, canGetInput;


        public override void Initialize()
        {
            EventSystem.EventSystem.SubscribeEvent<LevelLoadedEvent>(OnLevelLoaded);
            EventSystem.EventSystem.SubscribeEvent<LevelUnloadedEvent>(OnLevelUnloaded);
            
        }

        protected override void Start()
        {
            var inputCanvasObject = Object.Instantiate(GlobalResources.LoadInputCanvas().gameObject, transform);
            _inputCanvas = inputCanvasObject.GetComponent<InputCanvas>();
        }

        public override void DeInitialize()
        {
            EventSystem.EventSystem.UnsubscribeEvent<LevelLoadedEvent>(OnLevelLoaded);
            EventSystem.EventSystem.UnsubscribeEvent<LevelUnloadedEvent>(OnLevelUnloaded);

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
            if(!canGetInput)
                return;
            
            InvokeActions(OnDown, point);
        }

        public void PointerUp(Vector2 point)
        {
            if(!canGetInput)
                return;
            
            InvokeActions(OnUp, point);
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
        }

        void FirstInputCheck()
        {
            if (isFirstInputGiven)
                return;

            isFirstInputGiven = true;
            EventSystem.EventSystem.FireEvent(FirstInputEvent.Create());
        }
    }
}
