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

        [SerializeField] private SoundComponent soundComponent;

        #endregion
        #region Getter Systems

        private RemoteConfigurationSystem remoteConfigurationSystem =>
            this._remoteConfigurationSystem ?? (this._remoteConfigurationSystem = RemoteConfigurationSystem.GetSystem());

        private InputSystem inputSystem => this._inputSystem ?? (this._inputSystem = InputSystem.GetSystem());

        #endregion
        #region Private Variables

        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private InputSystem _inputSystem;

        private float pitchCons = 0;
        private int spawnCons = 0;

        #endregion

        #region Getters

        /// <summary>
        /// Read from remote config on every access, so a changed value applies from the next spawn
        /// onward.
        /// </summary>
        private bool isNewSoundActive => remoteConfigurationSystem.GetValue(RemoteConfigDicStrings.IS_NEW_SOUND_ACTIVE,
            RemoteConstants.IS_NEW_SOUND_ACTIVE_DEFAULT_VALUE);

        #endregion

        #region EventSystem Methods

        /// <summary>
        /// The touch handler and the listeners pair one-to-one with the removals in OnDisable; keep
        /// both lists in step so a disabled manager plays no sounds.
        /// </summary>
        private void OnEnable()
        {
            inputSystem.OnTouchDown += this.ResetCons;
            EventSystem.AddListener<DespawnObjectPoolableEvent>(OnDespawn);
            EventSystem.AddListener<SpawnObjectPoolableEvent>(OnSpawn);
            EventSystem.AddListener<CloseFridgeDoorEvent>(OnFridgeCloseDoor);
            EventSystem.AddListener<FridgeControlInputEvent>(OnFridgeControl);
            EventSystem.AddListener<BoxControlInputEvent>(OnBoxControl);
            EventSystem.AddListener<BoxControlResetEvent>(OnBoxReset);
        }

        private void OnDisable()
        {
            inputSystem.OnTouchDown -= this.ResetCons;
            EventSystem.RemoveListener<DespawnObjectPoolableEvent>(OnDespawn);
            EventSystem.RemoveListener<SpawnObjectPoolableEvent>(OnSpawn);
            EventSystem.RemoveListener<CloseFridgeDoorEvent>(OnFridgeCloseDoor);
            EventSystem.RemoveListener<FridgeControlInputEvent>(OnFridgeControl);
            EventSystem.RemoveListener<BoxControlInputEvent>(OnBoxControl);
            EventSystem.RemoveListener<BoxControlResetEvent>(OnBoxReset);
        }

        #endregion

        #region Interface Methods
        private void OnSpawn(SpawnObjectPoolableEvent spawnObjectPoolableEvent)
        {
            // With the new sound on, only the first two spawns since the last touch play; with it
            // off, every spawn plays.
            if((pitchCons < 2 && isNewSoundActive) || !isNewSoundActive)
            {
                // Pitch rises 0.1 per spawn since the last touch: 1.0, 1.1, 1.2 and so on. With
                // the new sound off and no cap, many spawns give a high pitch.
                var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f + ((float)pitchCons * 0.1f), Priority = 128, Loop = false, SpatialBlend = 0 };
                soundComponent.PlaySound(MusicDataKeys.NEW_SFX_COIN_COLLECT_POP, sParam);
            }
            // Counts every spawn, even muted ones, so the cap and the pitch step follow the real
            // spawn count.
            pitchCons++;
            // Never reset in the shown code and never read here.
            spawnCons++;
        }

        private void OnDespawn(DespawnObjectPoolableEvent despawnObjectPoolableEvent)
        {
            // Only despawns of objects with a SandCoin component make a sound; other pooled
            // objects are silent.
            if(despawnObjectPoolableEvent.DespawningObject.TryGetComponent(out SandCoin coin))
            {
                // Coins whose box is the free box get the air pop at a lower pitch; all others get
                // the regular collect sound.
                if(coin.BoxController.BoxData.BoxKey.Equals(BoxKeys.FREE_BOX))
                {
                    var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 0.9f, Priority = 128, Loop = false, SpatialBlend = 0 };
                    soundComponent.PlaySound(MusicDataKeys.NEW_SFX_AIR_POP, sParam);
                }
                else
                {
                    var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f, Priority = 128, Loop = false, SpatialBlend = 0 };
                    soundComponent.PlaySound(MusicDataKeys.NEW_SFX_COIN_COLLECT_REGULAR, sParam);
                }
            }
        }

        private void OnFridgeControl(FridgeControlInputEvent fridgeControlInputEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(MusicDataKeys.NEW_SFX_BUTTONCLICK_GENERAL, sParam);
        }

        private void OnFridgeCloseDoor(CloseFridgeDoorEvent closeFridgeDoorEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(MusicDataKeys.NEW_SFX_DOOR_FRIDGE_CLOSE, sParam);
        }

        private void OnBoxControl(BoxControlInputEvent boxControlInputEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(MusicDataKeys.NEW_SFX_FREE_COINS_CLAIM_GENERAL, sParam);
        }
        private void OnBoxReset(BoxControlResetEvent boxControlResetEvent)
        {
            var sParam = new Sound.SoundParameters() { Volume = 1f, Pitch = 1.4f, Priority = 128, Loop = false, SpatialBlend = 0 };
            soundComponent.PlaySound(MusicDataKeys.NEW_SFX_FREE_COINS_CLAIM_GENERAL, sParam);
        }

        /// <summary>
        /// Each touch down restarts the spawn pitch sequence at 1.0 and reopens the two-spawn cap.
        /// </summary>
        private void ResetCons(Vector2 arg0) => this.pitchCons = 0;

        #endregion
    }
}
