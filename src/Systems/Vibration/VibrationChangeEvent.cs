using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Vibration;

namespace LanroTra.Systems.Vibration
{
    /// <summary>
    /// Carries the new on/off state after a toggle.
    /// </summary>
    public class VibrationChangeEvent : CustomEvent
    {
        public bool VibrationStatus { get; private set; }

        /// <summary>
        /// Reuses an instance from GetEvent, so the caller sets VibrationStatus on every Create.
        /// </summary>
        public static VibrationChangeEvent Create(bool vibrationStatus)
        {
            var _gameEvent = GetEvent<VibrationChangeEvent>();

            _gameEvent.VibrationStatus = vibrationStatus;

            return _gameEvent;
        }
    }
}
