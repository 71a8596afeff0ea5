/*
 * Shows one CurrencyData balance as text, easing changes over half a second, and sets CanvasGroup
 * alpha to hide or show the panel on level, shop and gameplay events. Subscriptions are made on
 * enable and dropped on disable, so a disabled panel neither animates nor answers queries. Spend
 * events go through CurrencyData.AddCurrency, which calls back into OnVisibleCurrencyUpdate here.
 * The flow handlers complete at once, so the flow overloads change the balance within the same
 * call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LanroTra.Systems.Levels.Events;
using System;
using LanroTra.Systems.AudioSystems.SoundSystem.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.UI.Shop.Events;
using LanroTra.UI.Events;
using LanroTra.Systems.Currency.Events;

namespace LanroTra.Systems.Currency
{
	public class CurrencyPanelHandler : MonoBehaviour, ICurrencyPanelHandler
	{
		[SerializeField]
		private CurrencyData currencyData;

		[SerializeField]
		private TextMeshProUGUI currencyText;

		[SerializeField]
		private Image currencyImage;

		[SerializeField]
		private Image barfillImage;

		private Sound sound;
		private Coroutine currentRoutine;
		/// <summary>
		/// The value on the text right now. During an animation it lags behind the target.
		/// </summary>
		private double shownCurrency;
		/// <summary>
		/// The distance still to animate, so shownCurrency plus this equals the animation's target
		/// at each step. It is 0 when idle.
		/// </summary>
		private double animatingCurrency;

		private bool isInitialized;

		private CanvasGroup _canvasGroup;
		private CanvasGroup canvasGroup => _canvasGroup ??= GetComponent<CanvasGroup>();

		private void OnEnable()
		{
			// The first enable snaps the text to the saved balance; later enables snap it to the
			// balance too, which may have changed while the panel was disabled, and re-subscribe.
			if (!isInitialized)
			{
				OnVisibleCurrencyUpdate(currencyData.Currency, true);
				isInitialized = true;
			}
			else
				OnVisibleCurrencyUpdate(currencyData.Currency, true);
			ListenEvents();
		}

		private void OnDisable()
		{
			RemoveEventListeners();
		}

		#region INITIALIZE
		private void ListenEvents()
        {
			if (currencyData.WillTrackFlow)
			{
				currencyData.OnCurrencyUpdateFlow += OnCurrencyUpdateFlow;
				// The RectTransform overload is picked here by matching the action's parameter
				// types.
				currencyData.OnCurrencyUpdateFlowRect += OnCurrencyUpdateFlow;
			}
			currencyData.OnVisibleCurrencyUpdate += OnVisibleCurrencyUpdate;

			EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
			EventManager.RegisterHandler<ShopWindowOpenedEvent>(OnshopWindowsOpened);
			EventManager.RegisterHandler<ShopWindowClosedEvent>(OnShopClosed);
			EventManager.RegisterHandler<GamePlayingEvent>(OnGamePlayingEvent);
			EventManager.RegisterHandler<GamePlayingEndEvent>(OnGamePlayingEndEvent);
			EventManager.RegisterHandler<IsCurrencyEnoughEvent>(OnIsCurrencyEnoughEvent);
			EventManager.RegisterHandler<CurrencySpentEvent>(OnCurrencySpent);
		}

        private void RemoveEventListeners()
        {
			if (currencyData.WillTrackFlow)
			{
				currencyData.OnCurrencyUpdateFlow -= OnCurrencyUpdateFlow;
				currencyData.OnCurrencyUpdateFlowRect -= OnCurrencyUpdateFlow;
			}
			currencyData.OnVisibleCurrencyUpdate -= OnVisibleCurrencyUpdate;

			EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
			EventManager.UnregisterHandler<ShopWindowOpenedEvent>(OnshopWindowsOpened);
			EventManager.UnregisterHandler<ShopWindowClosedEvent>(OnShopClosed);
			EventManager.UnregisterHandler<GamePlayingEvent>(OnGamePlayingEvent);
			EventManager.UnregisterHandler<GamePlayingEndEvent>(OnGamePlayingEndEvent);
			EventManager.UnregisterHandler<IsCurrencyEnoughEvent>(OnIsCurrencyEnoughEvent);
			EventManager.UnregisterHandler<CurrencySpentEvent>(OnCurrencySpent);
		}

		private void OnLevelUnloaded(LevelUnloadedEvent obj) => SetCanvasGroup(0);

		#endregion

		#region EVENTS

		private void OnshopWindowsOpened(ShopWindowOpenedEvent obj) => SetCanvasGroup(0);

		private void OnShopClosed(ShopWindowClosedEvent obj) => SetCanvasGroup(2);

		private void OnGamePlayingEvent(GamePlayingEvent gamePlaying) => SetCanvasGroup(0);

		private void OnGamePlayingEndEvent(GamePlayingEndEvent gamePlayingEndEvent) => SetCanvasGroup(2);

		private void OnIsCurrencyEnoughEvent(IsCurrencyEnoughEvent isCurrencyEnoughEvent)
		{
			if (isCurrencyEnoughEvent.SoftCurrencyData != currencyData) 
				return;

			// Compares against where the display is heading, not the stored balance. Shown 40 with
			// 20 still animating gives 60, so a target of 50 is enough.
			if (animatingCurrency + shownCurrency < isCurrencyEnoughEvent.TargetAmount)
				isCurrencyEnoughEvent.Callback(false);
			else
				isCurrencyEnoughEvent.Callback(true);
		}

		private void OnCurrencySpent(CurrencySpentEvent currencySpentEvent)
        {
			if (currencySpentEvent.SoftCurrencyData != currencyData)
				return;

			// A negative amount is only logged and is still applied, so spending -5 adds 5.
			if (currencySpentEvent.currencyAmount < 0)
				Debug.LogError("Amount must be positive.");

			// Applied without animation: the text snaps to the new balance, and a MoneyEvent
			// carries the negative change.
			currencyData.AddCurrency(-currencySpentEvent.currencyAmount);
		}

		/// <summary>
		/// Runs the callback synchronously and ignores amount and position, so the balance is
		/// updated before the flow call returns.
		/// </summary>
		private void OnCurrencyUpdateFlow(double currency, Vector2 from, Action onComplete)
		{
			// MUST call onComplete.
			onComplete?.Invoke();
		}

		private void OnCurrencyUpdateFlow(double currency, RectTransform rectTransform, Action onComplete)
		{
			// MUST call onComplete.
			onComplete?.Invoke();
		}
		private void OnReach(double? amount)
		{
			// A null amount changes nothing.
			if (amount.HasValue)
			{
				currencyData.AddCurrency(amount.Value);
			}
		}

		private void OnCurrencyUpdate(double currency)
		{
			// The default SetCurrency snaps the text and sends no MoneyEvent.
			currencyData.SetCurrency(currency);
		}

		// Animate but does not change currency 
		private void OnVisibleCurrencyUpdate(double currency, bool isInstant)
		{
			// Stopping leaves shownCurrency where the old animation reached. The new animation
			// starts from there, so the text does not jump.
			if (currentRoutine != null)
				StopCoroutine(currentRoutine);
			if (isInstant)
			{
				// Unlike the animation, this shows the value unrounded. 12.5 appears as "12.5"
				// here but as "12" while animating, since Math.Round rounds halves to even.
				currencyText.text = currency.ToString();
				shownCurrency = currency;
				animatingCurrency = 0;
			}
			else
			{
				currentRoutine = StartCoroutine(CurrencyUpdateRoutine(currency));
			}
		}

		private IEnumerator CurrencyUpdateRoutine(double targetCurrency)
		{
			double startCurrency = shownCurrency;
			double difference = targetCurrency - startCurrency;
			float elapsed = 0f;
			// Time.deltaTime is scaled, so with Time.timeScale at 0 the loop holds until time
			// resumes.
			float duration = 0.5f;

			animatingCurrency = difference;

			while (elapsed < duration)
			{
				elapsed += Time.deltaTime;
				// Example: going from 100 to 160, after 0.2 s the fraction is 0.4, so the text
				// shows 124 with 36 left.
				shownCurrency = startCurrency + difference * Mathf.Clamp01(elapsed / duration);
				animatingCurrency = targetCurrency - shownCurrency;
				currencyText.text = Math.Round(shownCurrency).ToString();
				yield return null;
			}

			shownCurrency = targetCurrency;
			animatingCurrency = 0;
			currencyText.text = targetCurrency.ToString();
			// Cleared so the next update knows no animation is running.
			currentRoutine = null;
		}
		#endregion

		public RectTransform GetTextTransform() => currencyText.rectTransform;

		/// <summary>
		/// Shows the real balance again, whatever the shop previewed on the panel.
		/// </summary>
		public void StopPreview() => OnVisibleCurrencyUpdate(currencyData.Currency, true);

		public void SetCanvasGroup(int alpha)
		{
			// Any value but 2, including 1, hides the panel.
			if (alpha == 2)
				canvasGroup.alpha = 1f;
			else
				canvasGroup.alpha = 0f;
		}
	}
}
