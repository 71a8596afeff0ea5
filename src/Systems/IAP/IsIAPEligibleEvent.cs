/*
 * Event that carries two callbacks, one for eligible and one for not eligible; a handler picks
 * which one to run. TryBuyNoAds in IAPSystem sends it.
 */
using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.IAP
{
    public class IsIAPEligibleEvent : CustomEvent
    {
        public Action OnEligibleCallback { get; private set; }
        public Action OnNonEligibleCallback { get; private set; }

        public static IsIAPEligibleEvent Create(Action onEligibleCallback, Action onNonEligibleCallback)
        {
            return new IsIAPEligibleEvent 
                { OnEligibleCallback = onEligibleCallback, OnNonEligibleCallback = onNonEligibleCallback };
        }
    }
}
