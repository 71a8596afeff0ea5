using System.Collections;
using DG.Tweening;
using LanroTra.Events;
using LanroTra.SDK;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.UI.ChestRoom.Chests.Base;
using LanroTra.UI.ChestRoom.Products;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom.Chests
{
	/// <summary>
	/// Concrete chest for the reward room; the base class supplies the background colors, state
	/// controllers and the selectable flag.
	/// </summary>
	public class Chest : BaseChest
	{
		public override void Initialize()
		{
		}

		public override void DeInitialize()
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

		private void ResetChestRoom()
		{
		}

		private void OnChestRoomOpened(ChestRoomOpenedEvent obj)
		{
		}


		private void OnChestRoomCompleted(ChestRoomCompletedEvent obj)
		{
		}

		/// <summary>
		/// Declared as a coroutine so callers can wait for the opening sequence to finish.
		/// </summary>
		public override IEnumerator Open()
		{
			return default;
		}

		/// <summary>
		/// Chest taps arrive through the Unity UI event system because the base class implements
		/// IPointerClickHandler.
		/// </summary>
		public override void OnPointerClick(PointerEventData eventData)
		{
		}
	}
}
