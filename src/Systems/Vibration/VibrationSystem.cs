/*
 * Owns the player's vibration setting and plays Nice Vibrations presets. Initialize keeps the
 * stored setting when a save exists; otherwise SetDefaults enables vibration only if a test
 * pattern reports a positive duration. Every Trigger method funnels into TriggerHapticIfEnabled,
 * which drops a request while vibration is disabled or within 0.2 s of the last played haptic.
 * ChangeVibrationStatus flips the setting, saves it and broadcasts a VibrationChangeEvent.
 */
using UnityEngine;
using Lofelt.NiceVibrations;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using LanroTra.Systems.Vibration;

namespace LanroTra.Systems.Vibration
{
    [DisallowMultipleComponent]
    public class VibrationSystem : BaseSystem<VibrationSystem>
    {
        public bool IsVibrationEnabled
        {
            get { return isVibrationEnabled; }
            private set { isVibrationEnabled = value; }
        }
        /// <summary>
        /// Static, so the throttle window is shared by every instance; it is updated only when a
        /// haptic actually plays.
        /// </summary>
        private static double lastHapticTime;
        [SavedAs] private bool isVibrationEnabled = true;
        private bool isSupported;

        public override void Initialize()
        {
            base.Initialize();
            if (SaveSystem.HasSave())
                IsVibrationEnabled = isVibrationEnabled;
            else
                SetDefaults();
        }

        public bool IsHapticsSupported()
        {
            // Support is probed by building the Failure preset and reading its Duration: above
            // zero counts as supported, zero or less as not.
            var testHaptics = new HapticPattern( HapticPatterns.PresetType.Failure, HapticTypes.Failure);
            var testTime = testHaptics.Duration;

            if (testTime > 0)
                isSupported = true;
            else
                isSupported = false;

            return isSupported;

        }

        public override void SetDefaults()
        {
            base.SetDefaults();

            if (IsHapticsSupported())
            {
                IsVibrationEnabled = true;
            }
            else
            {
                IsVibrationEnabled = false;
            }
        }

        public void TriggerHaptic(HapticPatterns.PresetType vibrationType = HapticPatterns.PresetType.MediumImpact)
        {
            TriggerHapticIfEnabled(vibrationType);
        }
        public void TriggerSelection()
        {
            TriggerHaptic(HapticPatterns.PresetType.Selection);
        }
        public void TriggerSuccess()
        {
            TriggerHaptic(HapticPatterns.PresetType.Success);
        }
        public void TriggerWarning()
        {
            TriggerHaptic(HapticPatterns.PresetType.Warning);
        }
        public void TriggerFailure()
        {
            TriggerHaptic(HapticPatterns.PresetType.Failure);
        }
        public void TriggerLight()
        {
            TriggerHaptic(HapticPatterns.PresetType.LightImpact);
        }
        public void TriggerMedium()
        {
            TriggerHaptic(HapticPatterns.PresetType.MediumImpact);
        }
        public void TriggerHeavy()
        {
            TriggerHaptic(HapticPatterns.PresetType.HeavyImpact);
        }

        [Button()]
        public bool ChangeVibrationStatus()
        {
            IsVibrationEnabled = !IsVibrationEnabled;

            SaveSystem.Instance.Save(this);

            EventManager.Send(VibrationChangeEvent.Create(IsVibrationEnabled));

            return IsVibrationEnabled;


        }

        private void TriggerHapticIfEnabled(HapticPatterns.PresetType type)
        {
            if (!IsVibrationEnabled)
                return;
            else if (Time.time > lastHapticTime + 0.2f)
            {
                lastHapticTime = Time.time;
                MMVibrationManager.Haptic(type, true, true); 
            }
        }
    }
}
