/*
 * Plays in-game sound effects in answer to gameplay events, each with its own sound type and fixed
 * parameters. Spawn sounds rise in pitch with each spawn since the last input press, and a remote
 * config flag decides whether they stop after two per press. The input system's press callback
 * resets that count, so a sequence of press, spawns, press gives each burst of spawns a fresh
 * pitch run. Event handlers and the press callback are attached in OnEnable and detached in
 * OnDisable.
 */
using LanroTra.Fridge;
using LanroTra.InputControl.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.AudioSystems.SoundSystem.Components;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.InGameSounds
{
    public class InGameSoundManager : MonoBehaviour
    {
        #region Variables Serialized in Unity

        /// <summary>
        /// Plays every sound here, so it must be assigned in the scene; no handler checks it.
        /// </summary>
        [SerializeField] private SoundComponent soundComponent;

        #endregion
        #region Getter Systems

        private RemoteConfigurationSystem remoteConfigurationSystem =>
            this._remoteConfigurationSystem ?? (this._remoteConfigurationSystem = RemoteConfigurationSystem.Instance);

        /// <summary>
        /// Cached after the first non-null lookup, so OnDisable detaches from the same instance
        /// OnEnable attached to.
        /// </summary>
        private InputSystem inputSystem => this._inputSystem ?? (this._inputSystem = InputSystem.Instance);

        #endregion
        #region Private Variables

        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private InputSystem _inputSystem;

        /// <summary>
        /// Spawns since the last press; it drives the spawn pitch and the two-sound cap.
        /// </summary>
        private float pitchCons = 0;
        private int spawnCons = 0;

        #endregion

        #region Getters

        /// <summary>
        /// Read from remote config on each access, so a changed value applies from the next spawn.
        /// </summary>
        private bool isNewSoundActive => remoteConfigurationSystem.GetBool("IsNewSoundActive");

        #endregion

        #region EventSystem Methods

        private void OnEnable()
        {
            inputSystem.OnDown += this.ResetCons;
            EventManager.RegisterHandler<TakeObjectFromBoxEvent>(OnDespawn);
            EventManager.RegisterHandler<ObjectSpawnEvent>(OnSpawn);
            EventManager.RegisterHandler<CloseFridgeDoorEvent>(OnFridgeCloseDoor);
            EventManager.RegisterHandler<FridgeControlInputEvent>(OnFridgeControl);
            EventManager.RegisterHandler<BoxOpenEvent>(OnBoxControl);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxReset);
        }

        private void OnDisable()
        {
            inputSystem.OnDown -= this.ResetCons;
            EventManager.UnregisterHandler<TakeObjectFromBoxEvent>(OnDespawn);
            EventManager.UnregisterHandler<ObjectSpawnEvent>(OnSpawn);
            EventManager.UnregisterHandler<CloseFridgeDoorEvent>(OnFridgeCloseDoor);
            EventManager.UnregisterHandler<FridgeControlInputEvent>(OnFridgeControl);
            EventManager.UnregisterHandler<BoxOpenEvent>(OnBoxControl);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxReset);
        }

        #endregion

        #region Interface Methods
        private void OnSpawn(ObjectSpawnEvent spawnObjectPoolableEvent)
        {
            // With the flag on, only spawns 0 and 1 after a press make a sound; with it off, every
            // spawn does.
            if((pitchCons < 2 && isNewSoundActive) || !isNewSoundActive)
            {
                // Pitch climbs 0.1 per spawn: 1.0, then 1.1, and with the flag off 1.5 on the
                // sixth spawn.
                var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f + ((float)pitchCons * 0.1f), Priority = 128, Loop = false, SpatialBlend = 0 };
                soundComponent.PlaySound(SoundType.ObjectDespawnNew, sParam);
            }
            // Counted even when no sound plays, so the cap holds until the next press.
            pitchCons++;
            spawnCons++;
        }

        private void OnDespawn(TakeObjectFromBoxEvent despawnObjectPoolableEvent)
        {
            // A piece taken out of its box gets the regular despawn sound.
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(SoundType.ObjectDespawn, sParam);
        }

        private void OnFridgeControl(FridgeControlInputEvent fridgeControlInputEvent)
        {
            // Fridge buttons, box opening and box reset all share this click at pitch 1.4.
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(SoundType.ButtonClick, sParam);
        }

        private void OnFridgeCloseDoor(CloseFridgeDoorEvent closeFridgeDoorEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(SoundType.FridgeClose, sParam);
        }

        private void OnBoxControl(BoxOpenEvent boxControlInputEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(SoundType.ButtonClick, sParam);
        }
        private void OnBoxReset(BoxControlResetEvent boxControlResetEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(SoundType.ButtonClick, sParam);
        }

        /// <summary>
        /// The press argument is ignored; any press restarts the pitch run at 1.0.
        /// </summary>
        private void ResetCons(Vector2 arg0) => this.pitchCons = 0;

        #endregion
    }
}
