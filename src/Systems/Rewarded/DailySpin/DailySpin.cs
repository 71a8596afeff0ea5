using System;
using LanroTra.UI.Panel.Reward;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Rewarded.DailySpin
{
    /// <summary>
    /// One spin per calendar day: a spin is available unless the day stored under
    /// LAST_SPIN_DAY_KEY in PlayerPrefs is today.
    /// </summary>
    public class DailySpin
    {
        private const string LAST_SPIN_DAY_KEY = "daily_spin_last_day";
        private const string DAY_FORMAT = "yyyy-MM-dd";

        private readonly MonoBehaviour owner;

        /// <summary>
        /// The spin elements are looked up under the owner's hierarchy.
        /// </summary>
        public DailySpin(MonoBehaviour owner)
        {
            this.owner = owner;
        }

        public bool IsSpinAvailable()
        {
            // A missing key means no spin was ever taken, so the spin is available.
            return PlayerPrefs.GetString(LAST_SPIN_DAY_KEY, string.Empty) != DateTime.Now.ToString(DAY_FORMAT);
        }

        public void UpdateSpinElementsState(bool isSpinAvailable)
        {
            // Inactive spin buttons are included, so a button shown later already has its state.
            foreach (SpinButton spinButton in owner.GetComponentsInChildren<SpinButton>(true))
            {
                Button button = spinButton.GetComponent<Button>();
                if (button != null)
                    button.interactable = isSpinAvailable;
            }
        }
    }
}
