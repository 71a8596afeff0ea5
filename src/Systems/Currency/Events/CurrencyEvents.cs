using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Currency.Events
{
    /// <summary>
    /// Asks the currency's panel whether the balance reaches the amount; the answer comes back
    /// through the callback.
    /// </summary>
    public class IsCurrencyEnoughEvent : CustomEvent
    {
        public CurrencyData SoftCurrencyData { get; private set; }
        public double TargetAmount { get; private set; }
        public Action<bool> Callback { get; private set; }

        public static IsCurrencyEnoughEvent Create(CurrencyData softCurrencyData, double targetAmount, Action<bool> callback)
        {
            IsCurrencyEnoughEvent isCurrencyEnoughEvent = Create<IsCurrencyEnoughEvent>();
            isCurrencyEnoughEvent.SoftCurrencyData = softCurrencyData;
            isCurrencyEnoughEvent.TargetAmount = targetAmount;
            isCurrencyEnoughEvent.Callback = callback;
            return isCurrencyEnoughEvent;
        }
    }

    /// <summary>
    /// Spends the amount of the currency through its panel.
    /// </summary>
    public class CurrencySpentEvent : CustomEvent
    {
        public CurrencyData SoftCurrencyData { get; private set; }
        public double currencyAmount { get; private set; }

        public static CurrencySpentEvent Create(CurrencyData softCurrencyData, double amount)
        {
            CurrencySpentEvent currencySpentEvent = Create<CurrencySpentEvent>();
            currencySpentEvent.SoftCurrencyData = softCurrencyData;
            currencySpentEvent.currencyAmount = amount;
            return currencySpentEvent;
        }
    }
}
