/*
 * Forwards one pointer's press, release, click and drag callbacks from Unity's event system to an
 * InputSystem as screen positions. SetCanvasProperties must run before any pointer event arrives,
 * because it stores the InputSystem that every handler calls. It also points the canvas at the
 * main camera, sets its sorting, and hands this object's GraphicRaycaster to the InputSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.Systems.Input
{
    public class InputCanvas : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler,
        IPointerDownHandler, IPointerUpHandler
    {
        private Canvas _canvas;
        private InputSystem inputSystem;

        /// <summary>
        /// Looks up the Canvas on this object once and caches it. Unity's null check means a
        /// destroyed canvas is looked up again.
        /// </summary>
        private Canvas canvas
        {
            get
            {
                if (_canvas == null)
                    _canvas = GetComponent<Canvas>();

                return _canvas;
            }
        }

        public void SetCanvasProperties(InputSystem inputSystem)
        {
            // Stored before the null check, so pointer events still reach the system even when no
            // canvas is found.
            this.inputSystem = inputSystem;

            if (canvas == null)
            {
                Debug.LogError("Input events may not working! Cause input canvas is null");
                return;
            }


            canvas.worldCamera = Camera.main;

            canvas.sortingLayerName = InputSystem.SORTING_LAYER_ID;
            canvas.sortingOrder = InputSystem.ORDER_IN_LAYER;

            // Passes this object's GraphicRaycaster to the InputSystem, or null if the object has
            // none.
            inputSystem.raycaster = GetComponent<GraphicRaycaster>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Only the pointer whose id equals InputSystem.FINGER_ID is forwarded; every other
            // pointer is ignored, here and in each handler below.
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.PointerDown(eventData.position);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.PointerUp(eventData.position);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.PointerClick(eventData.position);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.DragStart(eventData.position);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.DragExecuting(eventData.position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.pointerId != InputSystem.FINGER_ID)
                return;

            inputSystem.DragEnd(eventData.position);
        }
    }
}
