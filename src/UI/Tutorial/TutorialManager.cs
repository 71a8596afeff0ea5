using System;
using System.Collections;
using DG.Tweening;
using LanroTra.Baskets;
using LanroTra.Baskets.UIBasket;
using LanroTra.Fridge.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.Level.Logics;
using LanroTra.ModelController.Falling.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.Cameras;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Remote;
using LanroTra.Systems.Remote.Events;
using LanroTra.Systems.Sound;
using LanroTra.UI.Events;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.UI.Tutorial
{
	/// <summary>
	/// Drives the pointing hand for the level-two tutorial; events only drive it when the component
	/// is enabled while the level index is 2.
	/// </summary>
	public class TutorialManager : MonoBehaviour
    {
		[SerializeField] private RectTransform handTransform;
		[SerializeField] private Vector2 startDrag, endDrag;

		private LevelSystem levelSystem;
		private CameraSystem cameraSystem;
		private RectTransform undoButton, resetBoxButton;
		private Transform boxTransform, middleBasketTransform;
		private bool isBoxPicked, isObjectPicked;
		private RemoteConfigurationSystem _remoteConfigurationSystem;
		private UIBasketGridController _uIBasketGridController;

		private RemoteConfigurationSystem remoteConfigurationSystem
		{
			get
			{
				// Resolved on first use rather than in Awake, so the system only has to exist by
				// the time a tutorial step reads it.
				if (_remoteConfigurationSystem == null)
					_remoteConfigurationSystem = Systems.instance.RemoteConfigurationSystem;
				return _remoteConfigurationSystem;
			}
		}

		private UIBasketGridController uIBasketGridController
		{
			get
			{
				if (_uIBasketGridController == null)
					_uIBasketGridController = Systems.instance.UIBasketGridController;
				return _uIBasketGridController;
			}
		}

		/// <summary>
		/// True only when the remote grid value is exactly 1; any other value takes the plain
		/// level-two path.
		/// </summary>
		private bool isUIGridActive => levelSystem.Data.RemoteUIGrid.Current == 1;

		private void Awake()
		{
			levelSystem = Systems.instance.LevelSystem;
			cameraSystem = Systems.instance.CameraSystem;
		}

		private void OnEnable()
		{
			// Subscriptions happen only on level two, yet OnDisable unsubscribes everything
			// regardless, which relies on unsubscribing a handler that was never added being
			// harmless.
			if (levelSystem.LevelIndex == 2)
			{
				EventManager<LevelLoadUIGridEvent>.Subscribe("LevelLoadUIGridEvent", OnLevelLoad);
				EventManager<ButtonsActiveEvent>.Subscribe("ButtonsActiveEvent", OnButtonsAvtine);
				EventManager<ObjectPickEvent>.Subscribe("PickObject", OnObjectPicked);
				EventManager<BasketsReadyEvent>.Subscribe("BasketsReadyEvent", OnBasketReady);
				EventManager<SpawnObjectPoolableEvent>.Subscribe("SpawnObjectPoolableEvent", OnSpawn);
				EventManager<FirstBoxEvent>.Subscribe("FirstBoxEvent", OnBoxReceived);
				EventManager<ToggleSpawnEvent>.Subscribe("ToggleSpawnEvent", OnToggleDespawn);
				EventManager<DespawnObjectPoolableEvent>.Subscribe("DespawnObjectPoolableEvent", OnDespawn);
				EventManager<TutorialEndEvent>.Subscribe("TutorialEndEvent", OnSecondTutorialEnd);
			}
		}

		private void OnDisable()
		{
				EventManager<LevelLoadUIGridEvent>.Unsubscribe("LevelLoadUIGridEvent", OnLevelLoad);
				EventManager<ButtonsActiveEvent>.Unsubscribe("ButtonsActiveEvent", OnButtonsAvtine);
				EventManager<BoxControlInputEvent>.Unsubscribe("BoxControlInputEvent", OnBoxPicked);
				EventManager<ObjectPickEvent>.Unsubscribe("PickObject", OnObjectPicked);
				EventManager<BasketsReadyEvent>.Unsubscribe("BasketsReadyEvent", OnBasketReady);
				EventManager<SpawnObjectPoolableEvent>.Unsubscribe("SpawnObjectPoolableEvent", OnSpawn);
				EventManager<FirstBoxEvent>.Unsubscribe("FirstBoxEvent", OnBoxReceived);
				EventManager<ToggleSpawnEvent>.Unsubscribe("ToggleSpawnEvent", OnToggleDespawn);
				EventManager<DespawnObjectPoolableEvent>.Unsubscribe("DespawnObjectPoolableEvent", OnDespawn);
				EventManager<TutorialEndEvent>.Unsubscribe("TutorialEndEvent", OnSecondTutorialEnd);
		}

		private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
		{
			// Clears the stored completion flag so the tutorial for that level can run again on
			// this load.
			if (levelSystem.LevelIndex == 3 && levelSystem.Data.RemoteUIGrid.Current == 1)
				PlayerPrefsX.SetBool("ThirdLevelTutorialState", false);
			else if (levelSystem.LevelIndex == 2)
				PlayerPrefsX.SetBool("SecondLevelTutorialState", false);
		}

		private void OnButtonsAvtine(ButtonsActiveEvent buttonsActiveEvent)
		{
			undoButton = buttonsActiveEvent.UndoButton;
			resetBoxButton = buttonsActiveEvent.ResetBoxButton;
		}

		private void OnBasketReady(BasketsReadyEvent basketsReadyEvent)
		{
			// Baskets being ready is what starts the tutorial chain, beginning with pointing at
			// the box.
			SecondLevelTutorial(BoxPickSequence);
		}

		private void OnBoxReceived(FirstBoxEvent firstBoxEvent) => boxTransform = firstBoxEvent.BoxTransform;

		private void FirstLevelTutorial(Action func, int state)
		{
		}

		/// <summary>
		/// Runs the given step only the first time: the flag is set before func runs, so a second
		/// call within the same level finds it set and goes to TutorialEnd. The flag is skipped
		/// while the skin selection state is current.
		/// </summary>
		private void SecondLevelTutorial(Action func)
		{
			if (levelSystem.LevelIndex == 2 && levelSystem.Data.RemoteUIGrid.Current == 1)
			{
				if (!PlayerPrefsX.GetBool("SecondLevelTutorialState", false))
				{
					// While skin selection is showing, no step runs and the tutorial ends instead.
					if (Systems.instance.CurrentStateSystem.CurrentState.GetType() != typeof(GameStates.SkinSelectionState))
					{
						PlayerPrefsX.SetBool("SecondLevelTutorialState", true);
						func();
						return;
					}
				}

				TutorialEnd();
				return;
			}

			// Same rule as above for levels without the active grid, with the level check inside.
			if (!PlayerPrefsX.GetBool("SecondLevelTutorialState", false))
			{
				if (Systems.instance.CurrentStateSystem.CurrentState.GetType() != typeof(GameStates.SkinSelectionState))
				{
					if (Systems.instance.LevelSystem.LevelIndex == 2)
					{
						PlayerPrefsX.SetBool("SecondLevelTutorialState", true);
						func();
						return;
					}
				}
			}

			TutorialEnd();
		}

		private void BoxPickSequence()
		{
			// Subscribed here rather than in OnEnable so box input reacts only once the box step
			// is showing.
			EventManager<BoxControlInputEvent>.Subscribe("BoxControlInputEvent", OnBoxPicked);
			if (boxTransform != null)
			{
				var mainCam = cameraSystem.Camera;
				// The hand is placed in screen pixels from the box's world position, so the camera
				// must be set before this step runs.
				handTransform.localPosition = mainCam.WorldToScreenPoint(boxTransform.position);
				// Loops forever with yoyo until DOKill on the hand stops it.
				handTransform.DOLocalMove(handTransform.localPosition + new Vector3(71f, 154f, 0f), 1f)
				.SetEase(Ease.InOutSine)
				.SetLoops(-1, LoopType.Yoyo);
			}
		}

		private void OnBoxPicked(BoxControlInputEvent boxControlInput)
		{
			var mainCam = cameraSystem.Camera;
			if (boxTransform != null)
			{
				// A locked box ends the box step: the hand stops, the box reference clears so
				// later box input is ignored, and the slide step is tried.
				if (boxControlInput.IsLocked)
				{
					handTransform.DOKill();
					boxTransform = null;
					EventManager<BoxControlInputEvent>.Unsubscribe("BoxControlInputEvent", OnBoxPicked);
					SecondLevelTutorial(SlideSequece);
				}
				else
				{
					isBoxPicked = true;
					if (middleBasketTransform != null)
					{
						handTransform.localPosition = mainCam.WorldToScreenPoint(middleBasketTransform.transform.position);
						handTransform.DOLocalMove(handTransform.localPosition + new Vector3(-76f, -162f, 0f), 1.5f);
					}
				}
			}
		}

		private void OnObjectPicked(ObjectPickEvent objectPickEvent)
		{
			// Only picks at these two exact world positions count as tutorial picks; any other
			// pick drops the listener for good.
			if (objectPickEvent.PickPosition != new Vector3(9.56f, 3.89f, 9.25f) && objectPickEvent.PickPosition != new Vector3(5.83f, 7.7f, 9.25f))
			{
				EventManager<ObjectPickEvent>.Unsubscribe("PickObject", OnObjectPicked);
				return;
			}

			// Guards against a second pick at a tutorial position restarting the basket step.
			if (isObjectPicked)
				return;
			isObjectPicked = true;

			handTransform.DOKill();

			SecondLevelTutorial(BasketPickSequence);
		}

		private void OnSpawn(SpawnObjectPoolableEvent spawnObjectPoolable)
		{
			// With the flag still unset the hand is hidden and stopped instead of shown.
			if (!PlayerPrefsX.GetBool("SecondLevelTutorialState", false))
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
				return;
			}

			// The hand sound plays on every spawn while the flag is set.
			AudioManager.Instance.Play(AudioKeys.HandAppear.ToString());
			handTransform.GetComponent<UnityEngine.UI.Image>().enabled = true;
		}

		private void OnToggleDespawn(ToggleSpawnEvent toggleSpawnEvent)
		{
			if (!PlayerPrefsX.GetBool("SecondLevelTutorialState", false))
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}

		private void OnDespawn(DespawnObjectPoolableEvent despawnObjectPoolableEvent)
		{
			if (!PlayerPrefsX.GetBool("SecondLevelTutorialState", false))
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}

		private void OnSecondTutorialEnd(TutorialEndEvent tutorialEndEvent) => TutorialEnd();

		private void ScaleSequnce()
		{
			EventManager<ObjectPickEvent>.Unsubscribe("PickObject", OnObjectPicked);
			EventManager<SpawnObjectPoolableEvent>.Unsubscribe("SpawnObjectPoolableEvent", OnSpawn);

			// Z scale of 0 flattens the hand on an axis that a UI image does not use.
			handTransform.DOScale(new Vector3(1.25f, 1.25f, 0f), 1f)
			.SetEase(Ease.InOutSine)
			.SetLoops(-1, LoopType.Yoyo);
		}

		private void DragSequnce(Vector2 startPosition, Vector2 endPosition)
		{
			EventManager<ObjectPickEvent>.Unsubscribe("PickObject", OnObjectPicked);
			EventManager<SpawnObjectPoolableEvent>.Unsubscribe("SpawnObjectPoolableEvent", OnSpawn);

			handTransform.localPosition = startPosition;
			var tween = DOTween.Sequence();
			// Restart loops snap the hand back to endPosition's start each cycle, then pause half
			// a second.
			tween.Append(handTransform.DOLocalMove(endPosition, 1f));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private void DragSequnceUndo(Vector2 startPosition, Vector2 endPosition)
		{
			handTransform.localPosition = startPosition;
			var tween = DOTween.Sequence();
			tween.Append(handTransform.DOLocalMove(endPosition, 2f)
			.SetEase(Ease.InOutSine)
			.From(new Vector3(endPosition.x, startPosition.y, 0f), true, true));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private void BasketPickSequence()
		{
			EventManager<ObjectPickEvent>.Unsubscribe("PickObject", OnObjectPicked);
			EventManager<SpawnObjectPoolableEvent>.Unsubscribe("SpawnObjectPoolableEvent", OnSpawn);
			// Picks the middle basket's index for each stage count; other counts leave
			// middleBasketTransform unchanged, so it may stay null and the step then does nothing.
			switch (remoteConfigurationSystem.StageCountOnButton)
			{
				case 2:
					middleBasketTransform = uIBasketGridController.BasketTransforms[2];
					break;
				case 3:
					middleBasketTransform = uIBasketGridController.BasketTransforms[12];
					break;
				case 4:
					middleBasketTransform = uIBasketGridController.BasketTransforms[24];
					break;
				case 5:
					middleBasketTransform = uIBasketGridController.BasketTransforms[39];
					break;
			}

			if (middleBasketTransform != null)
			{
				var mainCam = cameraSystem.Camera;
				// Starts from the box, so boxTransform must still be set; the box step clears it
				// when the box is locked.
				handTransform.localPosition = mainCam.WorldToScreenPoint(boxTransform.position);
				var tween = DOTween.Sequence();
				tween.Append(handTransform.DOLocalMove(handTransform.localPosition + new Vector3(-76f, -162f, 0f), 1.5f));
				tween.AppendInterval(1.5f);
				tween.SetLoops(-1, LoopType.Restart);
				// Killing this loop, such as through DOKill on the hand, chains into the basket
				// swipe.
				tween.OnKill(BasketPickSwipe);
			}
		}

		private void BasketPickSwipe()
		{
			var mainCam = cameraSystem.Camera;
			if (middleBasketTransform != null)
			{
				handTransform.localPosition = mainCam.WorldToScreenPoint(middleBasketTransform.position);
				var tween = DOTween.Sequence();
				tween.Append(handTransform.DOLocalMove(handTransform.localPosition + new Vector3(-76f, -162f, 0f), 1.35f));
				tween.AppendInterval(1.5f);
				tween.SetLoops(-1, LoopType.Restart);
				// Killing this loop chains into the slide step in the same way.
				tween.OnKill(SlideSequece);
			}
		}

		private void SlideSequece()
		{
			DragSequnceUndo(startDrag, endDrag);
		}

		private void ResetButtonSequence()
		{
			handTransform.localPosition = resetBoxButton.localPosition;
			// Subtracting (-46, 87) moves the target 46 right and 87 down from the button.
			var dragToLocalPos = resetBoxButton.localPosition - new Vector3(-46f, 87f, 0f);
			var tween = DOTween.Sequence();
			tween.Append(handTransform.DOLocalMove(dragToLocalPos, 0.75f).SetEase(Ease.InOutSine).From(resetBoxButton.localPosition, true, true));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private IEnumerator TweenEnd()
		{
			// Waits two seconds before calling TutorialEnd, which only starts this wait again, so
			// the chain never closes itself.
			yield return new WaitForSeconds(2f);
			TutorialEnd();
		}

		private void DespawnSequence()
		{
			handTransform.localPosition = new Vector3(366f, -470f, 0f);
			// The returned wait is discarded, so the move below starts straight away alongside the
			// scale.
			handTransform.DOScale(0.8f, 0.5f).WaitForCompletion();
			handTransform.DOLocalMove(new Vector3(51f, -470f, 0f), 0.65f).SetEase(Ease.InOutSine)
			.OnComplete(() =>
			{
				handTransform.DOScale(1f, 0.5f);
			});
		}

		private void TutorialEnd()
		{
			StartCoroutine(TweenEnd());
		}
    }
}
