// Stand-in for Lofelt Nice Vibrations: there is no device, so a haptic preset is only logged.
namespace Lofelt.NiceVibrations
{
    public static class HapticPatterns
    {
        public enum PresetType { LightImpact }

        public static void PlayPreset(PresetType presetType)
        {
            UnityEngine.Debug.Log("Haptic: " + presetType);
        }
    }
}
