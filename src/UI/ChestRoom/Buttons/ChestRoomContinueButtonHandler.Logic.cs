/*
 * Handles the continue button that leaves the chest room. A click does nothing until ShowUp makes
 * the button selectable, and ShowOut both blocks clicks and hides the object.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.UI.ChestRoom.Buttons
{
	public class ChestRoomContinueButtonHandler : MonoBehaviour, IPointerClickHandler
	{
		private bool isSelectable;

		private RectTransform rectTransform;

		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		/// <summary>
		/// Leaves the room: it closes, and the won level goes on.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (!isSelectable) return;
			// Sent first, so listeners stop their chests and hide the buttons before the canvas
			// disappears and ChestRoomClosedEvent goes out.
			EventManager.Send(new ChestRoomCompletedEvent());
			WindowSystem.Instance.Get<ChestRoomCanvas>().Disappear();
			EventManager.Send(new ChestRoomClosedEvent());
		}

		public void ShowUp()
		{
			// The scale goes back to one so the button shows at full size, whatever scale it was
			// left at.
			rectTransform.localScale = Vector3.one;
			gameObject.SetActive(true);
			isSelectable = true;
		}

		public void ShowOut()
		{
			isSelectable = false;
			gameObject.SetActive(false);
		}
	}
}
