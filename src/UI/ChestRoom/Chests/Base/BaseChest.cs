/*
 * Declares the shared state and contract of a chest in the room. Subclasses supply setup,
 * teardown, a coroutine that opens the chest and the tap handler. They work with the background
 * colours and with the two state controllers found among the chest's children.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.UI.ChestRoom.Chests.Controllers;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom.Chests.Base
{
	public abstract class BaseChest : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField] protected Image backgroundImage;

		[SerializeField] protected Color closedBackgroundColor;

		[SerializeField] protected Color openedBackgroundColor;

		public bool IsOpeningCompleted { get; protected set; }

		private ChestClosedStateController _closedStateController;

		protected ChestClosedStateController closedStateController
		{
			// Looked up once, on first use. The true argument includes inactive children, which is
			// needed because the state object not in use is kept inactive.
			get { return _closedStateController ??= GetComponentInChildren<ChestClosedStateController>(true); }
		}

		private ChestOpenedStateController _openedStateController;

		protected ChestOpenedStateController openedStateController
		{
			get { return _openedStateController ??= GetComponentInChildren<ChestOpenedStateController>(true); }
		}

		protected bool isSelectable;

		public abstract void Initialize();

		public abstract void DeInitialize();

		public abstract IEnumerator Open();

		public abstract void OnPointerClick(PointerEventData eventData);
	}
}
