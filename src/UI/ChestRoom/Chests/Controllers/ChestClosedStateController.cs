using System.Collections;
using System.Collections.Generic;
using LanroTra.UI.ChestRoom.Chests.Base;
using UnityEngine;

namespace LanroTra.UI.ChestRoom.Chests.Controllers
{
	/// <summary>
	/// Plays the closed chest's animator states; IsChestOpening can only be set from inside this
	/// class.
	/// </summary>
	public class ChestClosedStateController : MonoBehaviour
	{
		private Animator animator;

		private List<string> allStates;

		public bool IsChestOpening { get; private set; }

		private void Awake()
		{
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public void OpenChest()
		{
		}

		/// <summary>
		/// Running the opening as a coroutine lets IsChestOpening stay set across animation frames.
		/// </summary>
		private IEnumerator OpenChestCoroutine()
		{
			return default;
		}

		private void SetAnimatorState(string currentState)
		{
		}
	}
}
