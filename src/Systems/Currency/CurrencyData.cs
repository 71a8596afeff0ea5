/*
 * Keeps one currency's balance in PlayerPrefs as a string under the key plus "_currency", clamping
 * each change to between 0 and MaxAmount. The plain SetCurrency and AddCurrency apply the change
 * at once and push the new balance to OnVisibleCurrencyUpdate subscribers. Only the plain
 * AddCurrency also sends a MoneyEvent. The position and RectTransform overloads pass a completion
 * callback to the flow subscribers instead, and the balance changes only when that callback runs.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.PublisherEvents;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Currency.Events;
using System;
using UnityEngine;


namespace LanroTra.Systems.Currency
{

    [CreateAssetMenu()]
    public class CurrencyData : ScriptableObject
    {
        [SerializeField]
        private string key;

        [SerializeField]
        private Sprite icon;

        [SerializeField]
        private Sound sound;

        [SerializeField]
        private bool willAbbrivate;

        [SerializeField]
        private bool willFormat;

        [SerializeField]
        private string specialFormat;

        [SerializeField]
        private bool willTrackFlow;

        [SerializeField]
        private double currenyPerPoint;

        [SerializeField]
        private uint maxAmount;


        public string Key => key;
        public Sprite IconSprite => icon;
        public Sound Sound => sound;
        public bool WillAbbrivate => willAbbrivate;
        public bool WillFormat => willFormat;
        public string SpecialFormat => specialFormat;
        public bool WillTrackFlow => willTrackFlow;
        public double CurrencyPerPoint => currenyPerPoint;
        public uint MaxAmount => maxAmount;

        private string saveKey => Key + "_currency";

        /// <summary>
        /// The bool is true for an instant text update. Assigning with = rather than += drops every
        /// other subscriber.
        /// </summary>
        public Action<double, bool> OnVisibleCurrencyUpdate { get; set; }
        public Action<double, Vector2, Action> OnCurrencyUpdateFlow { get; set; }
        public Action<double, RectTransform, Action> OnCurrencyUpdateFlowRect { get; set; }


        public double Currency
        {
            // A missing entry reads as "0", and text that does not parse also gives 0, so an
            // unreadable save shows as an empty balance instead of throwing.
            get => double.TryParse(PlayerPrefs.GetString(saveKey, "0"), out double value) ? value : 0d;
            private set => PlayerPrefs.SetString(saveKey, value.ToString());
        }



        #region CALCS

        /// <summary>
        /// Returns the amount asked for, not the clamped balance: setting 150 with MaxAmount 100
        /// stores 100 but returns 150.
        /// </summary>
        public double SetCurrency(double amount, bool isAnimated = false)
        {
            Currency = amount;
            // Clamped as a double, so a balance of any size keeps its whole units; a
            // MaxAmount of 0 forces every balance to 0.
            Currency = Math.Clamp(Currency, 0, MaxAmount);
            // The panel takes an instant update, the opposite of an animated one.
            OnVisibleCurrencyUpdate?.Invoke(Currency, !isAnimated);
            PlayerPrefs.SetString(saveKey, Currency.ToString());
            return amount;
        }

        public double SetCurrency(double amount, Vector2 senderPos, Action onComplete = null)
        {
            // Delegate combination runs the caller's onComplete first, so it still sees the old
            // balance. A null onComplete leaves just the update.
            onComplete += () =>
            {
                Currency = amount;
                Currency = Math.Clamp(Currency, 0, MaxAmount);
                OnVisibleCurrencyUpdate?.Invoke(Currency, false);
                PlayerPrefs.SetString(saveKey, Currency.ToString());
            };
            // With no subscriber, the combined callback is never invoked and the balance stays
            // unchanged.
            OnCurrencyUpdateFlow?.Invoke(amount, senderPos, onComplete);
            return amount;
        }

        public double SetCurrency(double amount, RectTransform rectTransform, Action onComplete = null)
        {
            onComplete += () =>
            {
                Currency = amount;
                Currency = Math.Clamp(Currency, 0, MaxAmount);
                OnVisibleCurrencyUpdate?.Invoke(Currency, false);
                PlayerPrefs.SetString(saveKey, Currency.ToString());
            };
            OnCurrencyUpdateFlowRect?.Invoke(amount, rectTransform, onComplete);
            return amount;
        }

        public double AddCurrency(double amount, bool isAnimated = false)
        {
            // Example with MaxAmount 100: a balance of 90 plus 25 gives 115, clamped to 100. A
            // balance of 10 minus 30 gives -20, clamped to 0.
            Currency += amount;
            Currency =  Math.Clamp(Currency, 0, MaxAmount);
            OnVisibleCurrencyUpdate?.Invoke(Currency, !isAnimated);
            PlayerPrefs.SetString(saveKey, Currency.ToString());
            // The event carries the requested change beside the new balance: in the first example
            // above, 25 and 100.
            EventManager.Send(MoneyEvent.Create(Key, amount, Currency));
            return amount;
        }

        public double AddCurrency(double amount, Vector2 senderPos, Action onComplete = null)
        {
            // The sum is truncated to int before the check. With MaxAmount 100, a sum of 100.9
            // passes and is later clamped to 100. A sum of 101 returns at once, without starting a
            // flow or calling onComplete.
            if ((int)(Currency + amount) > MaxAmount)
                return amount;

            onComplete += () =>
            {
                // Currency is read when the callback runs, so changes made during the flow are
                // kept and this amount is added on top.
                Currency += amount;
                Currency = Math.Clamp(Currency, 0, MaxAmount);
                OnVisibleCurrencyUpdate?.Invoke(Currency, false);
                PlayerPrefs.SetString(saveKey, Currency.ToString());
            };
            OnCurrencyUpdateFlow?.Invoke(amount, senderPos, onComplete);
            return amount;
        }

        public double AddCurrency(double amount, RectTransform rectTransform, Action onComplete = null)
        {
            if ((int)(Currency + amount) > MaxAmount)
                return amount;

            onComplete += () =>
            {
                Currency += amount;
                Currency = Math.Clamp(Currency, 0, MaxAmount);
                OnVisibleCurrencyUpdate?.Invoke(Currency, false);
                PlayerPrefs.SetString(saveKey, Currency.ToString());
            };
            OnCurrencyUpdateFlowRect?.Invoke(amount, rectTransform, onComplete);
            return amount;
        }

        #endregion
    }
}
