/*
 * Runs the level-two hand tutorial: a hand image is placed over a box, then a basket, then a drag,
 * using looping DOTween moves as game events arrive. Each step goes through SecondLevelTutorial,
 * which runs it only on level two, while the skin shop window is hidden, and only if that step's
 * saved PlayerPrefs flag is unset; otherwise the hand is hidden two seconds later. Box, basket and
 * pick handlers pass control from one step to the next, and some steps start the next one from a
 * tween's OnKill. Step flags saved in a visit are cleared when the same grid loads again, so a
 * retry replays them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Baskets;
using LanroTra.Baskets.UIBasket;
using LanroTra.Fridge.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.Cameras;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.Events;
using LanroTra.UI.Shop;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.UI.Tutorial
{
	public class TutorialManager : MonoBehaviour
    {
		[SerializeField] private RectTransform handTransform;
		[SerializeField] private Vector2 startDrag, endDrag;

		private LevelSystem levelSystem;
		private CameraSystem cameraSystem;
		/// <summary>
		/// Both come from the same ButtonManager transform in OnButtonsAvtine and stay null until
		/// that event; ResetButtonSequence reads resetBoxButton.
		/// </summary>
		private RectTransform undoButton, resetBoxButton;
		/// <summary>
		/// boxTransform comes from FirstBoxEvent and is cleared once the box is picked;
		/// middleBasketTransform is set by BasketPickSequence.
		/// </summary>
		private Transform boxTransform, middleBasketTransform;
		/// <summary>
		/// isObjectPicked lets only the first matching pick start the basket step; nothing in this
		/// class sets it back to false.
		/// </summary>
		private bool isBoxPicked, isObjectPicked;
		private List<BasketController> tutorialBaskets = new List<BasketController>();
		/// <summary>
		/// The steps shown since the level was entered, and that level: a level built again in the
		/// same visit (the grocery shop's continue, a retry) shows them again.
		/// </summary>
		private readonly List<string> shownSteps = new List<string>();
		/// <summary>
		/// GridID of the last loaded grid; a load with the same ID counts as a replay.
		/// </summary>
		private int visitedLevel;
		private RemoteConfigurationSystem _remoteConfigurationSystem;
		private UIBasketGridController _uIBasketGridController;

		private RemoteConfigurationSystem remoteConfigurationSystem
		{
			get
			{
				if (_remoteConfigurationSystem == null)
					_remoteConfigurationSystem = RemoteConfigurationSystem.Instance;
				return _remoteConfigurationSystem;
			}
		}

		/// <summary>
		/// Searched for in the scene on first use and cached; the search repeats while none is
		/// found.
		/// </summary>
		private UIBasketGridController uIBasketGridController
		{
			get
			{
				if (_uIBasketGridController == null)
					_uIBasketGridController = FindObjectOfType<UIBasketGridController>();
				return _uIBasketGridController;
			}
		}

		private bool isUIGridActive => UIBasketGridDataSystem.Instance.HasShown;

		private void Awake()
		{
			levelSystem = LevelSystem.Instance;
			cameraSystem = CameraSystem.Instance;
		}

		private void OnEnable()
		{
			// The steps check the level themselves, so a level two reached in play runs them.
			{
				EventManager.RegisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
				EventManager.RegisterHandler<ButtonsActiveEvent>(OnButtonsAvtine);
				EventManager.RegisterHandler<ObjectPickEvent>(OnObjectPicked);
				EventManager.RegisterHandler<BasketsReadyEvent>(OnBasketReady);
				EventManager.RegisterHandler<SpawnObjectPoolableEvent>(OnSpawn);
				EventManager.RegisterHandler<FirstBoxEvent>(OnBoxReceived);
				EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggleDespawn);
				EventManager.RegisterHandler<DespawnObjectPoolableEvent>(OnDespawn);
				EventManager.RegisterHandler<TutorialEndEvent>(OnSecondTutorialEnd);
			}
		}

		private void OnDisable()
		{
				// Also removes the BoxOpenEvent handler, which BoxPickSequence adds at run time.
				EventManager.UnregisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
				EventManager.UnregisterHandler<ButtonsActiveEvent>(OnButtonsAvtine);
				EventManager.UnregisterHandler<BoxOpenEvent>(OnBoxPicked);
				EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
				EventManager.UnregisterHandler<BasketsReadyEvent>(OnBasketReady);
				EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawn);
				EventManager.UnregisterHandler<FirstBoxEvent>(OnBoxReceived);
				EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggleDespawn);
				EventManager.UnregisterHandler<DespawnObjectPoolableEvent>(OnDespawn);
				EventManager.UnregisterHandler<TutorialEndEvent>(OnSecondTutorialEnd);
		}

		private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
		{
			// OnObjectPicked checks picks against the first two entries of this list.
			tutorialBaskets = levelLoadUIGridEvent.BasketData;
			// Same grid as the previous load: each step flag saved during that visit goes back to
			// 0 so the steps show again; a different grid leaves the flags set.
			if (levelLoadUIGridEvent.GridID == visitedLevel)
				shownSteps.ForEach(step => PlayerPrefs.SetInt(step, 0));
			shownSteps.Clear();
			visitedLevel = levelLoadUIGridEvent.GridID;
			// The level-wide state flag is cleared on entry; on level two this happens whether or
			// not the grid has been shown.
			if (levelSystem.CurrentLevelNumber == 3 && isUIGridActive)
				PlayerPrefs.SetInt("ThirdLevelTutorialState", 0);
			else if (levelSystem.CurrentLevelNumber == 2)
				PlayerPrefs.SetInt("SecondLevelTutorialState", 0);
		}

		private void OnButtonsAvtine(ButtonsActiveEvent buttonsActiveEvent)
		{
			undoButton = buttonsActiveEvent.ButtonManager.transform as RectTransform;
			resetBoxButton = buttonsActiveEvent.ButtonManager.transform as RectTransform;
		}

		private void OnBasketReady(BasketsReadyEvent basketsReadyEvent)
		{
			SecondLevelTutorial(BoxPickSequence);
		}

		private void OnBoxReceived(FirstBoxEvent firstBoxEvent) => boxTransform = firstBoxEvent.BaseBox.transform;

		/// <summary>
		/// Each step is shown once, under a saved flag of its own, and marks the level's tutorial
		/// as showing.
		/// </summary>
		private static string StepKey(Action func) => "SecondLevelTutorialState" + func.Method.Name;

		private void FirstLevelTutorial(Action func, int state)
		{
		}

		/// <summary>
		/// Both branches run a step under the same conditions: level two, its flag unset and the
		/// skin shop hidden; the first is taken once the grid has been shown. The flag, e.g.
		/// SecondLevelTutorialStateBoxPickSequence, and the level state are saved before func runs,
		/// so a step that leads back here sees itself as shown. Any other case ends the tutorial,
		/// hiding the hand after two seconds.
		/// </summary>
		private void SecondLevelTutorial(Action func)
		{
			if (levelSystem.CurrentLevelNumber == 2 && isUIGridActive)
			{
				if (PlayerPrefs.GetInt(StepKey(func), 0) == 0)
				{
					if (!WindowSystem.Instance.IsVisible<SkinShopWindow>())
					{
						PlayerPrefs.SetInt(StepKey(func), 1);
						shownSteps.Add(StepKey(func));
						PlayerPrefs.SetInt("SecondLevelTutorialState", 1);
						handTransform.GetComponent<UnityEngine.UI.Image>().enabled = true;
						func();
						return;
					}
				}

				TutorialEnd();
				return;
			}

			if (PlayerPrefs.GetInt(StepKey(func), 0) == 0)
			{
				if (!WindowSystem.Instance.IsVisible<SkinShopWindow>())
				{
					if (levelSystem.CurrentLevelNumber == 2)
					{
						PlayerPrefs.SetInt(StepKey(func), 1);
						shownSteps.Add(StepKey(func));
						PlayerPrefs.SetInt("SecondLevelTutorialState", 1);
						handTransform.GetComponent<UnityEngine.UI.Image>().enabled = true;
						func();
						return;
					}
				}
			}

			TutorialEnd();
		}

		private void BoxPickSequence()
		{
			// Registered only here, so box-open events are ignored until this step has run.
			EventManager.RegisterHandler<BoxOpenEvent>(OnBoxPicked);
			if (boxTransform != null)
			{
				var mainCam = cameraSystem.MainCamera;
				// The box's screen point, in pixels, becomes the hand's local position.
				handTransform.localPosition = mainCam.WorldToScreenPoint(boxTransform.position);
				// Moves 71, 154 up and right over 1 s and back, forever, until the hand's tweens
				// are killed.
				handTransform.DOLocalMove(handTransform.localPosition + new Vector3(71f, 154f, 0f), 1f)
				.SetEase(Ease.InOutSine)
				.SetLoops(-1, LoopType.Yoyo);
			}
		}

		private void OnBoxPicked(BoxOpenEvent boxControlInput)
		{
			var mainCam = cameraSystem.MainCamera;
			// Ignored once the box step has cleared boxTransform, or if no box was received.
			if (boxTransform != null)
			{
				// A picked box ends the box step: the loop stops, boxTransform is cleared so later
				// basket moves start from the basket, the handler removes itself and the slide
				// step is tried.
				if (boxControlInput.BoxController.IsBoxPicked)
				{
					handTransform.DOKill();
					boxTransform = null;
					EventManager.UnregisterHandler<BoxOpenEvent>(OnBoxPicked);
					SecondLevelTutorial(SlideSequece);
				}
				else
				{
					// Otherwise the hand makes one 1.5 s move from the middle basket, if known,
					// down and left by 76, 162.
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
			// The steps are level two's: a pick on another level leaves them as they are.
			if (levelSystem.CurrentLevelNumber != 2)
				return;
			// Only picks at the first two tutorial baskets continue; Unity's Vector3 == compares
			// within a small tolerance. Any other pick, or an empty list, removes this handler
			// until the component is enabled again.
			if (!tutorialBaskets.Take(2).Any(basket => basket.transform.position == objectPickEvent.PickPosition))
			{
				EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
				return;
			}

			if (isObjectPicked)
				return;
			isObjectPicked = true;

			handTransform.DOKill();

			SecondLevelTutorial(BasketPickSequence);
		}

		private void OnSpawn(SpawnObjectPoolableEvent spawnObjectPoolable)
		{
			if (levelSystem.CurrentLevelNumber != 2)
				return;
			// A level state of 0 means no step is showing, so a spawn hides the hand; otherwise it
			// shows the hand with a sound.
			if (PlayerPrefs.GetInt("SecondLevelTutorialState", 0) == 0)
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
				return;
			}

			SoundSystem.Instance.PlayUI(name: "HandAppear");
			handTransform.GetComponent<UnityEngine.UI.Image>().enabled = true;
		}

		private void OnToggleDespawn(ToggleSpawnEvent toggleSpawnEvent)
		{
			if (PlayerPrefs.GetInt("SecondLevelTutorialState", 0) == 0)
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}

		private void OnDespawn(DespawnObjectPoolableEvent despawnObjectPoolableEvent)
		{
			if (PlayerPrefs.GetInt("SecondLevelTutorialState", 0) == 0)
			{
				handTransform.DOKill();
				handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}

		private void OnSecondTutorialEnd(TutorialEndEvent tutorialEndEvent) => TutorialEnd();

		private void ScaleSequnce()
		{
			EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
			EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawn);

			// Pulses the hand to 1.25 times scale and back each second, forever; z scale goes to
			// 0.
			handTransform.DOScale(new Vector3(1.25f, 1.25f, 0f), 1f)
			.SetEase(Ease.InOutSine)
			.SetLoops(-1, LoopType.Yoyo);
		}

		private void DragSequnce(Vector2 startPosition, Vector2 endPosition)
		{
			EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
			EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawn);

			// Each cycle is a 1 s move from start to end and a 0.5 s pause, then the hand jumps
			// back to start.
			handTransform.localPosition = startPosition;
			var tween = DOTween.Sequence();
			tween.Append(handTransform.DOLocalMove(endPosition, 1f));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private void DragSequnceUndo(Vector2 startPosition, Vector2 endPosition)
		{
			handTransform.localPosition = startPosition;
			var tween = DOTween.Sequence();
			// From sets the tween's start at once, replacing startPosition; one cycle is a 2 s
			// eased move plus a 0.5 s pause.
			tween.Append(handTransform.DOLocalMove(endPosition, 2f)
			.SetEase(Ease.InOutSine)
			.From(new Vector3(endPosition.x, startPosition.y, 0f), true, true));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private void BasketPickSequence()
		{
			EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
			EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawn);
			// The remote value is cast to int; 2 to 5 all take the grid's middle tile, and any
			// other value, including the default 0, leaves middleBasketTransform as it was, so the
			// hand may not move.
			switch ((int)remoteConfigurationSystem.GetFloat(RemoteConfigKeys.StageCountOnButton, 0))
			{
				case 2:
					middleBasketTransform = uIBasketGridController.middleTile;
					break;
				case 3:
					middleBasketTransform = uIBasketGridController.middleTile;
					break;
				case 4:
					middleBasketTransform = uIBasketGridController.middleTile;
					break;
				case 5:
					middleBasketTransform = uIBasketGridController.middleTile;
					break;
			}

			if (middleBasketTransform != null)
			{
				var mainCam = cameraSystem.MainCamera;
				// Starts from the box, or from the basket once the box step has cleared the box.
				handTransform.localPosition = mainCam.WorldToScreenPoint((boxTransform != null ? boxTransform : middleBasketTransform).position);
				var tween = DOTween.Sequence();
				// One cycle: 1.5 s down and left by 76, 162, then 1.5 s still, 3 s in all.
				tween.Append(handTransform.DOLocalMove(handTransform.localPosition + new Vector3(-76f, -162f, 0f), 1.5f));
				tween.AppendInterval(1.5f);
				tween.SetLoops(-1, LoopType.Restart);
				// When this loop is killed, BasketPickSwipe starts the next loop, which in turn
				// starts the slide when killed.
				tween.OnKill(BasketPickSwipe);
			}
		}

		private void BasketPickSwipe()
		{
			var mainCam = cameraSystem.MainCamera;
			if (middleBasketTransform != null)
			{
				handTransform.localPosition = mainCam.WorldToScreenPoint(middleBasketTransform.position);
				var tween = DOTween.Sequence();
				tween.Append(handTransform.DOLocalMove(handTransform.localPosition + new Vector3(-76f, -162f, 0f), 1.35f));
				tween.AppendInterval(1.5f);
				tween.SetLoops(-1, LoopType.Restart);
				// Reached this way, the slide runs without SecondLevelTutorial, so its step flag
				// isn't set.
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
			// Subtracting -46, 87 adds 46 to x and takes 87 from y: a button at 100, 200 gives
			// 146, 113.
			var dragToLocalPos = resetBoxButton.localPosition - new Vector3(-46f, 87f, 0f);
			var tween = DOTween.Sequence();
			tween.Append(handTransform.DOLocalMove(dragToLocalPos, 0.75f).SetEase(Ease.InOutSine).From(resetBoxButton.localPosition, true, true));
			tween.AppendInterval(0.5f);
			tween.SetLoops(-1, LoopType.Restart);
		}

		private IEnumerator TweenEnd()
		{
			// Waits two seconds, then the hand goes.
			yield return new WaitForSeconds(2f);
			// Kills every tween on the hand, including a step begun during the wait, then hides
			// the image.
			handTransform.DOKill();
			handTransform.GetComponent<UnityEngine.UI.Image>().enabled = false;
		}

		private void DespawnSequence()
		{
			handTransform.localPosition = new Vector3(366f, -470f, 0f);
			// The 0.5 s shrink to 0.8 and the 0.65 s slide from x 366 to 51 start together; when
			// the slide ends the hand scales back to 1 over 0.5 s.
			handTransform.DOScale(0.8f, 0.5f).WaitForCompletion();
			handTransform.DOLocalMove(new Vector3(51f, -470f, 0f), 0.65f).SetEase(Ease.InOutSine)
			.OnComplete(() =>
			{
				handTransform.DOScale(1f, 0.5f);
			});
		}

		private void TutorialEnd()
		{
			// Each call starts its own two-second wait, so several calls hide the hand several
			// times.
			StartCoroutine(TweenEnd());
		}
    }
}
