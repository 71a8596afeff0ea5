/*
 * A chest in the room opens on a tap when enough keys are collected; otherwise the tap sends
 * ChestLackOfKeysEvent. Opening plays the closed-state animation and waits for it to end. It then
 * fills and shows the opened state and switches the background colour. Room-wide events reset the
 * chest when the room opens, block taps when it completes, and make unopened chests selectable
 * again when more keys arrive.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.UI.ChestRoom.Chests.Base;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom.Chests
{
	public class Chest : BaseChest
	{
		/// <summary>
		/// A closed chest that a tap can open.
		/// </summary>
		public override void Initialize()
		{
			IsOpeningCompleted = false;
			isSelectable = true;
			backgroundImage.color = closedBackgroundColor;
			closedStateController.gameObject.SetActive(true);
			openedStateController.gameObject.SetActive(false);
		}

		public override void DeInitialize()
		{
			isSelectable = false;
		}

		private void OnEnable()
		{
			EventManager.RegisterHandler<ChestRoomGetMoreKeysEvent>(OnChestRoomGetMoreKeys);
			EventManager.RegisterHandler<ChestRoomOpenedEvent>(OnChestRoomOpened);
			EventManager.RegisterHandler<ChestRoomCompletedEvent>(OnChestRoomCompleted);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<ChestRoomGetMoreKeysEvent>(OnChestRoomGetMoreKeys);
			EventManager.UnregisterHandler<ChestRoomOpenedEvent>(OnChestRoomOpened);
			EventManager.UnregisterHandler<ChestRoomCompletedEvent>(OnChestRoomCompleted);
		}

		/// <summary>
		/// With more keys, every chest still closed can be opened again.
		/// </summary>
		private void OnChestRoomGetMoreKeys(ChestRoomGetMoreKeysEvent obj)
		{
			isSelectable = !IsOpeningCompleted;
		}

		private void ResetChestRoom()
		{
			Initialize();
		}

		private void OnChestRoomOpened(ChestRoomOpenedEvent obj)
		{
			ResetChestRoom();
		}


		private void OnChestRoomCompleted(ChestRoomCompletedEvent obj)
		{
			DeInitialize();
		}

		public override IEnumerator Open()
		{
			// Cleared first, so a second tap during the animation cannot start another opening.
			isSelectable = false;
			// Sent at the start, so the buttons controller's one-second delay counts from the tap,
			// not from the end of the animation.
			EventManager.Send(new ChestOpenedEvent());
			closedStateController.OpenChest();
			// OpenChest sets IsChestOpening to true before its first yield, so this wait sees true
			// at once and lasts the half-second opening.
			yield return new WaitWhile(() => closedStateController.IsChestOpening);
			openedStateController.SetContent();
			openedStateController.ExposeContent();
			backgroundImage.color = openedBackgroundColor;
			IsOpeningCompleted = true;
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			if (!isSelectable) return;
			if (ChestRoomSystem.Instance.IsEnoughKeyCollected())
				StartCoroutine(Open());
			else
				EventManager.Send(new ChestLackOfKeysEvent());
		}
	}
}
