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
        /// Builds a new instance through the CustomEvent factory and sets VibrationStatus on it.
        /// </summary>
        public static VibrationChangeEvent Create(bool vibrationStatus)
        {
            var _gameEvent = Create<VibrationChangeEvent>();

            _gameEvent.VibrationStatus = vibrationStatus;

            return _gameEvent;
        }
    }
}
