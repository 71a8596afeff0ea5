/*
 * Drives the fridge door and its two UI buttons. A press on open swings the door through the
 * scene's FridgeDoor, found via Anim, swaps which button is interactable and sends
 * FridgeControlInputEvent. A press on close only makes its button passive and sends the event.
 * Closing tweens the door back to zero rotation and announces CloseFridgeDoorEvent once that tween
 * ends.
 */
using DG.Tweening;
using LanroTra.Fridge;
using LanroTra.InputControl;
using LanroTra.InputControl.Events;
using LanroTra.Systems.EventSystem;
using UnityEngine;
using UnityEngine.UI;

namespace AFF
{
    /// <summary>
    /// The fridge's animated parts in the scene: its door and the door's buttons.
    /// </summary>
    public static class Anim
    {
        /// <summary>
        /// Each access searches the scene again and yields null when no such object is active.
        /// </summary>
        public static FridgeDoor Fridge => Object.FindObjectOfType<FridgeDoor>();
        public static FridgeInputController FridgeInputController => Object.FindObjectOfType<FridgeInputController>();
    }

    /// <summary>
    /// Swings the fridge door; CloseFridgeDoorEvent goes out once it has shut.
    /// </summary>
    public class FridgeDoor : MonoBehaviour
    {
        [SerializeField] private Vector3 openAngle = new Vector3(0, -110, 0);
        [SerializeField] private float duration = 0.5f;

        public bool IsOpen { get; private set; }

        public void Open()
        {
            IsOpen = true;
            // Kills any swing still running, so an open started during a close does not fight the
            // earlier tween.
            transform.DOKill();
            transform.DORotate(openAngle, duration);
        }

        public void Close()
        {
            IsOpen = false;
            transform.DOKill();
            // The event goes out only when this tween completes; an Open that kills it first means
            // this close sends nothing.
            transform.DORotate(Vector3.zero, duration).OnComplete(() => EventManager.Send(CloseFridgeDoorEvent.Create()));
        }
    }

    /// <summary>
    /// The door's open and close buttons: a press swings the door and is sent on as
    /// FridgeControlInputEvent; a passive button takes no press.
    /// </summary>
    public class FridgeInputController : MonoBehaviour
    {
        [SerializeField] private Button openButton;
        [SerializeField] private Button closeButton;

        /// <summary>
        /// Listeners are added here and removed in OnDisable, so re-enabling never stacks duplicate
        /// handlers.
        /// </summary>
        private void OnEnable()
        {
            openButton.onClick.AddListener(OnOpenPressed);
            closeButton.onClick.AddListener(OnClosePressed);
        }

        private void OnDisable()
        {
            openButton.onClick.RemoveListener(OnOpenPressed);
            closeButton.onClick.RemoveListener(OnClosePressed);
        }

        public void SetOpenInputState(EnumContainer.FridgeControlButtonState state, int boxType)
        {
            openButton.interactable = state == EnumContainer.FridgeControlButtonState.Active;
        }

        public void SetCloseInputState(EnumContainer.FridgeControlButtonState state, int boxType)
        {
            closeButton.interactable = state == EnumContainer.FridgeControlButtonState.Active;
        }

        private void OnOpenPressed()
        {
            Anim.Fridge.Open();
            // Open goes passive and close active, so only the opposite action can be pressed next.
            SetOpenInputState(EnumContainer.FridgeControlButtonState.Passive, -1);
            SetCloseInputState(EnumContainer.FridgeControlButtonState.Active, -1);
            EventManager.Send(FridgeControlInputEvent.Create(EnumContainer.FridgeControlButtonType.OpenButton));
        }

        private void OnClosePressed()
        {
            SetCloseInputState(EnumContainer.FridgeControlButtonState.Passive, -1);
            EventManager.Send(FridgeControlInputEvent.Create(EnumContainer.FridgeControlButtonType.CloseButton));
        }
    }
}
