/*
 * Drives the fridge door from input and level events. An open press sets the open flag and arms
 * two extra handlers. A close press, a level load or an armed level unload schedules one delayed
 * close, and a CloseFridgeDoorEvent resets the flag, the buttons and those handlers. All handlers
 * share the open flag, the pending close tween and the per-level interstitial flag. On a win, a
 * level-end interstitial is sent once per level. If the door is open and a remote-config key
 * allows it, a timed close sequence also runs, despawning boxes and restarting the close particle.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Fridge.Events;
using LanroTra.InputControl;
using LanroTra.InputControl.Events;
using LanroTra.Fridge.Boxes;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.Fridge
{
	public class FridgeConroller : MonoBehaviour
	{
		[SerializeField] private float doorOpenDuration;
		private bool isDoorOpened;
		[SerializeField] private GameObject closeParticle;
		private RemoteConfigurationSystem _remoteConfigurationSystem;
		/// <summary>
		/// Resolved on first use and cached, so the system lookup runs once per instance.
		/// </summary>
		private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();

		/// <summary>
		/// The box grids the fridge holds.
		/// </summary>
		public List<BaseBoxGrid> BaseBoxGridsList => baseBoxGridsList;
		[SerializeField] private List<BaseBoxGrid> baseBoxGridsList = new List<BaseBoxGrid>();

		/// <summary>
		/// Holds the pending delayed close. While it is non-null, CloseDoor schedules nothing, and
		/// only OpenDoor clears it.
		/// </summary>
		private Tween closeTween;
		/// <summary>
		/// Set by the first LevelEndInter in a level and cleared by OnLevelLoad. While it is set,
		/// OpenDoor does not arm the level-unload close.
		/// </summary>
		private bool isInterShown;

		/// <summary>
		/// Both flags below read remote config on every access, so a changed value applies on the
		/// next call.
		/// </summary>
		private bool isNewInterActive
		{
			get
			{
				bool result = remoteConfigurationSystem.GetBool(RemoteConfigKeys.NewInterActiveKey);
				return result;
			}
		}

		private bool isLevelEndInter
		{
			get
			{
				bool result = remoteConfigurationSystem.GetBool(RemoteConfigKeys.LEndInterKey);
				return result;
			}
		}

		private void OnEnable()
		{
			EventManager.RegisterHandler<FridgeControlInputEvent>(OnFridgeConrol);
			EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoad);
			EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<FridgeControlInputEvent>(OnFridgeConrol);
			EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoad);
			EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
			EventManager.UnregisterHandler<CloseFridgeDoorEvent>(OnDoorClosed);
			// These two handlers are registered only in OpenDoor, so they are removed here as well
			// as in OnDoorClosed.
			EventManager.UnregisterHandler<LevelUnloadedEvent>(CloseDoor);
			if (isDoorOpened)
				closeTween.Kill();
		}

		private void OpenDoor()
		{
			isDoorOpened = true;

			EventManager.RegisterHandler<CloseFridgeDoorEvent>(OnDoorClosed);
			// Once this level's interstitial has run, a level unload no longer schedules a close
			// for this opening.
			if (!isInterShown)
				EventManager.RegisterHandler<LevelUnloadedEvent>(CloseDoor);
			// Drops the tween from an earlier close so the next CloseDoor can schedule again.
			closeTween = null;
		}

		private void OnFridgeConrol(FridgeControlInputEvent fridgeControlInputEvent)
		{
			// The two checks need different button types, so an open press that just set the flag
			// never falls through to the close branch.
			if (!isDoorOpened && fridgeControlInputEvent.FridgeControlButtonType == EnumContainer.FridgeControlButtonType.OpenButton)
				OpenDoor();
			if (isDoorOpened && fridgeControlInputEvent.FridgeControlButtonType == EnumContainer.FridgeControlButtonType.CloseButton)
				CloseDoor(null);
		}

		private void OnLevelLoad(LevelLoadedEvent levelLoadedEvent)
		{
			isInterShown = false;
			// Clearing the flag lets the next win show the interstitial again. An open door is
			// closed on the usual doorOpenDuration delay.
			if (isDoorOpened)
				CloseDoor(null);
		}

		private void OnGameWon(GameWonEvent gameWonEvent)
		{
			LevelEndInter();
		}

		private void OnDoorClosed(CloseFridgeDoorEvent obj)
		{
			// A shut door may be opened again.
			isDoorOpened = false;
			AFF.Anim.FridgeInputController.SetCloseInputState(EnumContainer.FridgeControlButtonState.Passive, -1);
			AFF.Anim.FridgeInputController.SetOpenInputState(EnumContainer.FridgeControlButtonState.Active, -1);
			EventManager.Send(BoxReadyTypeSetEvent.Create(-1));
			EventManager.UnregisterHandler<CloseFridgeDoorEvent>(OnDoorClosed);
			EventManager.UnregisterHandler<LevelUnloadedEvent>(CloseDoor);
		}

		private IEnumerator CloseSeq()
		{
			AFF.Anim.FridgeInputController.SetOpenInputState(EnumContainer.FridgeControlButtonState.Passive, -1);
			AFF.Anim.FridgeInputController.SetCloseInputState(EnumContainer.FridgeControlButtonState.Passive, -1);

			// Timing example: LevelEndInter's sequence waits 1 s, this waits 1 s, then one frame
			// plus 0.5 s, so the door animation closes about 2.5 s after the win.
			yield return new WaitForSeconds(1f);
			EventManager.Send(BoxDespawnEvent.Create());
			EventManager.Send(BoxUnreadyEvent.Create());
			// Turning the particle off first means SetActive(true) enables it afresh even if it is
			// still active from a previous close.
			if (closeParticle.activeSelf) closeParticle.SetActive(false);
			closeParticle.SetActive(true);
			yield return null;
			DOVirtual.DelayedCall(.5f, ()=>AFF.Anim.Fridge.Close());
		}
		
		private void CloseDoor(LevelUnloadedEvent levelUnloadedEvent)
		{
			// Only the first call schedules a close. Later calls before the next OpenDoor are
			// ignored, so close presses and level events cannot stack closes.
			if (closeTween == null)
			{
				// The callback resets the buttons itself but leaves isDoorOpened set; only
				// OnDoorClosed clears it.
				closeTween = DOVirtual.DelayedCall(doorOpenDuration, () => {
					AFF.Anim.Fridge.Close();
					AFF.Anim.FridgeInputController.SetCloseInputState(EnumContainer.FridgeControlButtonState.Passive, -1);
					AFF.Anim.FridgeInputController.SetOpenInputState(EnumContainer.FridgeControlButtonState.Active, -1);
					EventManager.Send(BoxReadyTypeSetEvent.Create(-1));
				});
			}
		}

		private void LevelEndInter()
		{
			// Runs at most once per level; a level load clears the flag.
			if (isInterShown == false)
			{
				isInterShown = true;
				// The close sequence runs only with the door open and the remote key on. Otherwise
				// only the interstitial is sent and the door is left as it is.
				if (isDoorOpened && isLevelEndInter)
				{
					if (isNewInterActive)
						EventManager.Send(ShowInterstitialAdEvent.Create(InterstitialType.LevelEndFridgeClose));
					else
						EventManager.Send(ShowInterstitialAdEvent.Create(InterstitialType.LevelEndFridgeClose));
					// An empty sequence with a 1 s delay serves as a timer whose completion starts
					// CloseSeq.
					Sequence doorSequence = DOTween.Sequence();
					doorSequence.Play().SetAutoKill().OnComplete(() => StartCoroutine(CloseSeq())).SetDelay(1);
				}
				else
					EventManager.Send(ShowInterstitialAdEvent.Create(InterstitialType.LevelEndFridgeClose));
			}
		}
	}
}
