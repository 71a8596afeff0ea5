/*
 * Exposes each VibrationSystem preset as a public parameterless method that a UnityEvent, such as
 * a UI Button, can call from the Inspector. Every call goes through the singleton, so its enabled
 * flag and 0.2 s throttle still apply.
 */
using LanroTra.Systems.Vibration;
using UnityEngine;

namespace LanroTra.Systems.Vibration.Example
{
    public class VibrationDeneme : MonoBehaviour
    {
        public void _Failure()
        {
            VibrationSystem.Instance.TriggerFailure();
        }
        public void _Heavy()
        {
            VibrationSystem.Instance.TriggerHeavy();
        }
        public void _Light()
        {
            VibrationSystem.Instance.TriggerLight();
        }
        public void _Selection()
        {
            VibrationSystem.Instance.TriggerSelection();
        }
        public void _Medium()
        {
            VibrationSystem.Instance.TriggerMedium();
        }
        public void _Success()
        {
            VibrationSystem.Instance.TriggerSuccess();
        }
        public void _Warning()
        {
            VibrationSystem.Instance.TriggerWarning();
        }
    }
}
