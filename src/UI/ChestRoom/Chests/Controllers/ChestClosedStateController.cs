/*
 * Plays the chest's opening animation and reports through IsChestOpening while it runs. It then
 * hides the closed-state object so the opened state can take its place.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.UI.ChestRoom.Chests.Base;
using UnityEngine;

namespace LanroTra.UI.ChestRoom.Chests.Controllers
{
	public class ChestClosedStateController : MonoBehaviour
	{
		private Animator animator;

		private List<string> allStates;

		public bool IsChestOpening { get; private set; }

		/// <summary>
		/// How long the opening plays.
		/// </summary>
		private const float OPENING_DURATION = .5f;

		private void Awake()
		{
			animator = GetComponent<Animator>();
			allStates = new List<string> { "Idle", "Open" };
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public void OpenChest()
		{
			StartCoroutine(OpenChestCoroutine());
		}

		private IEnumerator OpenChestCoroutine()
		{
			IsChestOpening = true;
			SetAnimatorState("Open");
			// Waits a fixed half second, not for the animation clip to end.
			yield return new WaitForSeconds(OPENING_DURATION);
			IsChestOpening = false;
			// Chest.Initialize turns this object back on, which OpenChest needs in order to start
			// its coroutine again.
			gameObject.SetActive(false);
		}

		private void SetAnimatorState(string currentState)
		{
			// State names outside allStates are ignored and are not passed to the animator.
			if (allStates.Contains(currentState))
				animator.Play(currentState);
		}
	}
}
