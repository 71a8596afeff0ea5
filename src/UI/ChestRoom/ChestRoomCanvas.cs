using DG.Tweening;
using LanroTra.Systems.UI;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom.Buttons;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	public class ChestRoomCanvas : BaseWindow
	{
		private ChestRoomGridController _gridController;
		/// <summary>
		/// Each lazy lookup searches children once and caches the result; a missing child component
		/// leaves the getter returning null.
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

		private int currentOpenedChestsCount;

		protected override void Awake()
        {
	        base.Awake();
	        
	        // Children are initialized in Awake, before OnEnable subscribes to events, so handlers
	        // exist when the first event arrives.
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

	        // The blank screen is enabled while this window shows and MainMenu is restored only
	        // after disappearing completes, so the two calls must stay paired.
	        UIProfile.instance.EnableScreen(UIScreenType.Blank);
	        
	        // Fade is inserted at time zero so it runs in parallel with anything the base class
	        // already placed on the sequence.
	        sequence.Insert(0f, groupCanvasGroup.DOFade(1f, preAppearTime)).SetEase(appearingEase);
        }

        protected override void OnAppearingComplete()
        {
	        base.OnAppearingComplete();
        }

        protected override void OnDisappearingComplete()
        {
	        base.OnDisappearingComplete();
	        
	        UIProfile.instance.RestoreScreen(UIScreenType.MainMenu);
        }

		private void OnEnable()
		{
			// Listeners live only while enabled; every AddListener needs the matching
			// RemoveListener in OnDisable to avoid duplicate callbacks after re-enabling.
			EventManager.AddListener<BestPrizeSetEvent>(OnBestPrizeSet);
			EventManager.AddListener<ChestOpenedEvent>(OnChestOpened);
		}

		private void OnDisable()
		{
			EventManager.RemoveListener<BestPrizeSetEvent>(OnBestPrizeSet);
			EventManager.RemoveListener<ChestOpenedEvent>(OnChestOpened);
		}

		private void OnBestPrizeSet(BestPrizeSetEvent obj)
		{
			bestPrizeHandler.SetBestPrize(obj);
		}

		private void OnChestOpened(ChestOpenedEvent obj)
		{
			// Counts every opened chest for the lifetime of this component; it is never reset
			// here.
			currentOpenedChestsCount++;
		}

		private void Editor_ChestRoomClosed()
		{
			EventManager.InvokeEvent(FlowEventName.ChestRoomClosed);
		}
	}
}
