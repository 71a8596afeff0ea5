using LanroTra.Systems.Vibration;
using UnityEngine;

namespace LanroTra.Systems.Vibration.Example
{
    /// <summary>
    /// Exposes each preset as a parameterless public method, for example to hook up to UI buttons.
    /// </summary>
    public class VibrationDeneme : MonoBehaviour
    {
        public void _Failure()
        {
            // Looks up the system on every call and goes through the same enabled check and 0.2
            // second gap as gameplay haptics.
            SystemLocator.Get<VibrationSystem>().TriggerFailure();
        }
        public void _Heavy()
        {
            SystemLocator.Get<VibrationSystem>().TriggerHeavy();
        }
        public void _Light()
        {
            SystemLocator.Get<VibrationSystem>().TriggerLight();
        }
        public void _Selection()
        {
            SystemLocator.Get<VibrationSystem>().TriggerSelection();
        }
        public void _Medium()
        {
            SystemLocator.Get<VibrationSystem>().TriggerMedium();
        }
        public void _Success()
        {
            SystemLocator.Get<VibrationSystem>().TriggerSuccess();
        }
        public void _Warning()
        {
            SystemLocator.Get<VibrationSystem>().TriggerWarning();
        }
    }
}
