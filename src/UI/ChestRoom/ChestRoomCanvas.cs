/*
 * Window for the chest room. On Awake it initializes its child controllers, which are looked up
 * lazily among its children. Appearing first turns the blocker on and fades the canvas group in
 * from transparent; finishing disappearing sets alpha back to zero and removes the blocker. While
 * enabled, it forwards best-prize events to the best-prize handler and counts chest openings.
 * ShowReward makes the window appear and then runs the reward's actions.
 */
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom.Buttons;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;
using UnityEngine.Events;

namespace LanroTra.UI.ChestRoom
{
	public class ChestRoomCanvas : BaseWindow
	{
		private ChestRoomGridController _gridController;
		/// <summary>
		/// Each lookup is cached after the first successful find; a missing component is searched
		/// for again on every access.
		/// </summary>
		private ChestRoomGridController gridController => _gridController ?? (_gridController = GetComponentInChildren<ChestRoomGridController>());

		private ChestRoomButtonsController _buttonsController;
		private ChestRoomButtonsController buttonsController => _buttonsController ?? (_buttonsController = GetComponentInChildren<ChestRoomButtonsController>());

		private ChestRoomKeyPanelController _keyPanelController;
		private ChestRoomKeyPanelController keyPanelController => _keyPanelController ?? (_keyPanelController = GetComponentInChildren<ChestRoomKeyPanelController>());

		private ChestRoomPanelHandler _panelHandler;
		private ChestRoomPanelHandler panelHandler => _panelHandler ?? (_panelHandler = GetComponentInChildren<ChestRoomPanelHandler>());

		private ChestRoomBestPrizeHandler _bestPrizeHandler;
		private ChestRoomBestPrizeHandler bestPrizeHandler => _bestPrizeHandler ?? (_bestPrizeHandler = GetComponentInChildren<ChestRoomBestPrizeHandler>());

		/// <summary>
		/// Increased once for each ChestOpenedEvent received while enabled; nothing here resets it.
		/// </summary>
		private int currentOpenedChestsCount;

		/// <summary>
		/// How long the room takes to fade in, and how.
		/// </summary>
		[SerializeField] private float preAppearTime = .3f;
		[SerializeField] private Ease appearingEase = Ease.OutQuad;

		protected override void Awake()
        {
	        base.Awake();
	        
	        // Awake runs before OnEnable, so the children are initialized before event handlers
	        // are registered.
	        Initialize();
        }

        protected override void Initialize()
        {
	        base.Initialize();

	        gridController.Initialize();
	        buttonsController.Initialize();
	        keyPanelController.Initialize();
	        panelHandler.Initialize();
	        bestPrizeHandler.Initialize();
        }

        protected override void OnPreAppear()
        {
	        base.OnPreAppear();

	        // The blocker screen is enabled while this window shows and removed only after
	        // disappearing completes, so the two calls must stay paired.
	        SetActiveBlocker(true);
	        
	        // Resetting alpha first means the fade always starts from fully transparent, for
	        // example 0 to 1 over 0.3 s with OutQuad.
	        CanvasGroup.alpha = 0f;
	        CanvasGroup.DOFade(1f, preAppearTime).SetEase(appearingEase);
        }

        protected override void OnAppearingComplete()
        {
	        base.OnAppearingComplete();
        }

        protected override void OnDisappearingComplete()
        {
	        base.OnDisappearingComplete();
	        // Leaving the group transparent means the next appearance starts hidden too.
	        CanvasGroup.alpha = 0f;
	        
	        SetActiveBlocker(false);
        }

		private void OnEnable()
		{
			// Handlers are paired with the removals in OnDisable, so a disabled window neither
			// counts chests nor updates the best prize.
			EventManager.RegisterHandler<BestPrizeSetEvent>(OnBestPrizeSet);
			EventManager.RegisterHandler<ChestOpenedEvent>(OnChestOpened);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<BestPrizeSetEvent>(OnBestPrizeSet);
			EventManager.UnregisterHandler<ChestOpenedEvent>(OnChestOpened);
		}

		private void OnBestPrizeSet(BestPrizeSetEvent obj)
		{
			bestPrizeHandler.SetBestPrize(obj);
		}

		private void OnChestOpened(ChestOpenedEvent obj)
		{
			currentOpenedChestsCount++;
		}

		private void Editor_ChestRoomClosed()
		{
			// Broadcasts that the room closed, to any ChestRoomClosedEvent handler.
			EventManager.Send(new ChestRoomClosedEvent());
		}

		/// <summary>
		/// The room's reward: the room shows, and each action of the reward runs.
		/// </summary>
		public void ShowReward(string rewardName, List<UnityAction> rewardActions)
		{
			Debug.Log("Reward: " + rewardName);
			Appear();
			// Actions run synchronously in list order after Appear starts; an exception stops the
			// rest, and a null list throws.
			rewardActions.ForEach(action => action());
		}
	}
}
