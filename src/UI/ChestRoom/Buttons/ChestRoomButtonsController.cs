using System.Collections;
using DG.Tweening;
using LanroTra.Events;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.Utils;
using UnityEngine;

namespace LanroTra.UI.ChestRoom.Buttons
{
	/// <summary>
	/// Shows the continue and get-more-keys buttons after chests open and hides them again.
	/// </summary>
	public class ChestRoomButtonsController : MonoBehaviour
	{
		[SerializeField] private ChestRoomContinueButtonHandler continueButton;

		[SerializeField] private ChestRoomGetMoreButtonHandler getMoreButton;

		/// <summary>
		/// Counts chests opened in the current room.
		/// </summary>
		private int openedChestCount;

		public void Initialize()
		{
		}

		public void DeInitialize()
		{
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		private void OnChestRoomGetMoreKeys(ChestRoomGetMoreKeysEvent obj)
		{
		}

		private void OnChestOpened(ChestOpenedEvent obj)
		{
		}

		private void OnChestCompleted(ChestRoomCompletedEvent obj)
		{
		}

		private void ActivateButtons()
		{
		}

		/// <summary>
		/// The coroutine form lets the buttons appear after a wait instead of in the same frame as
		/// the chest opening.
		/// </summary>
		private IEnumerator ActivateButtonsCoroutine()
		{
			return default;
		}

		private void DisactivateButtons()
		{
		}
	}
}
