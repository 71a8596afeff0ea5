using LanroTra.Events;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.UI.ChestRoom.Buttons
{
	/// <summary>
	/// Continue button that takes taps through the Unity UI event system.
	/// </summary>
	public class ChestRoomContinueButtonHandler : MonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// A private flag that this handler uses to decide whether a tap can select the button.
		/// </summary>
		private bool isSelectable;

		private RectTransform rectTransform;

		private void Awake()
		{
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public void OnPointerClick(PointerEventData eventData)
		{
		}

		public void ShowUp()
		{
		}

		public void ShowOut()
		{
		}
	}
}
