/*
 * Names the sound effects that can be requested, with None as the zero default value.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem {
    public enum SoundType {
        None,
        ButtonClick,
        ToggleButtonEnabled,
        ToggleButtonDisabled,
        CurrencyUpdate,
        FridgeOpen,
        FridgeClose,
        BoxOpen,
        BoxClosed,
        ObjectDespawn,
        ObjectDespawnNew,
        DenemeSound,
    }
}
