/*
 * Shows the chest room's continue button a fixed delay after a chest opens, and hides both buttons
 * when the room starts or completes. It listens for ChestOpenedEvent and ChestRoomCompletedEvent
 * only while enabled. After the delay it checks the key count, and when keys are short it sends
 * ChestLackOfKeysEvent for other listeners to handle.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;

namespace LanroTra.UI.ChestRoom.Buttons
{
	public class ChestRoomButtonsController : MonoBehaviour
	{
		[SerializeField] private ChestRoomContinueButtonHandler continueButton;

		[SerializeField] private ChestRoomGetMoreButtonHandler getMoreButton;

		private int openedChestCount;

		/// <summary>
		/// How long the buttons wait for an opening chest.
		/// </summary>
		private const float BUTTONS_DELAY = 1f;

		public void Initialize()
		{
			DisactivateButtons();
		}

		public void DeInitialize()
		{
			// Cancels any delayed ShowUp still waiting, so a chest opened just before completion
			// cannot bring the buttons back after they are hidden.
			StopAllCoroutines();
			DisactivateButtons();
		}

		private void OnEnable()
		{
			EventManager.RegisterHandler<ChestOpenedEvent>(OnChestOpened);
			EventManager.RegisterHandler<ChestRoomCompletedEvent>(OnChestCompleted);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<ChestOpenedEvent>(OnChestOpened);
			EventManager.UnregisterHandler<ChestRoomCompletedEvent>(OnChestCompleted);
		}

		private void OnChestRoomGetMoreKeys(ChestRoomGetMoreKeysEvent obj)
		{
		}

		private void OnChestOpened(ChestOpenedEvent obj)
		{
			openedChestCount++;
			ActivateButtons();
		}

		private void OnChestCompleted(ChestRoomCompletedEvent obj)
		{
			openedChestCount = 0;
			DeInitialize();
		}

		private void ActivateButtons()
		{
			// Each opened chest starts its own coroutine, so two chests opened within one second
			// both call ShowUp.
			StartCoroutine(ActivateButtonsCoroutine());
		}

		private IEnumerator ActivateButtonsCoroutine()
		{
			// The chest's own opening takes half a second, so the button appears about half a
			// second after the chest finishes opening.
			yield return new WaitForSeconds(BUTTONS_DELAY);
			continueButton.ShowUp();
			// Out of keys, the get-more button offers its ad.
			if (!ChestRoomSystem.Instance.IsEnoughKeyCollected())
				EventManager.Send(new ChestLackOfKeysEvent());
		}

		private void DisactivateButtons()
		{
			continueButton.ShowOut();
			getMoreButton.ShowOut();
		}
	}
}
