// Stand-in for Lofelt Nice Vibrations: there is no device, so a haptic preset is only logged. The stand-in
// device supports haptics: every preset lasts a tenth of a second.
namespace Lofelt.NiceVibrations
{
    public static class HapticPatterns
    {
        public enum PresetType { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact }

        public static void PlayPreset(PresetType presetType)
        {
            UnityEngine.Debug.Log("Haptic: " + presetType);
        }
    }

    public enum HapticTypes { Failure }

    public class HapticPattern
    {
        public HapticPattern(HapticPatterns.PresetType presetType, HapticTypes hapticType) { }

        public float Duration => 0.1f;
    }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticPatterns.PresetType presetType, bool defaultToRegularVibrate, bool allowVibrationOnLegacyDevices)
        {
            HapticPatterns.PlayPreset(presetType);
        }
    }
}
