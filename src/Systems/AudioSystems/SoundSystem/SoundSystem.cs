/*
 * Holds the sound-effect on/off state, the shared table of effects that SoundComponents register,
 * and one audio source for UI sounds routed to the sound mixer group. Initialize creates the UI
 * source and reattaches it with the stored flags. While the remote-applied flag is unset, it
 * applies the remote "sfx_sound_status" value; otherwise it keeps the stored flag through
 * SetDefaults. ChangeSoundStatus flips the flag, saves and broadcasts the new state. Play sets a
 * sound on a caller's source using the sound's own volume and pitch. PlayUI plays a UI sound
 * chosen by data, name or type on the shared UI source.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using LanroTra.Systems.AudioSystems.SoundSystem.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;

namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    [DisallowMultipleComponent]
    [DefaultExecutionOrder(ExecutionOrders.SOUND_SYSTEM)]
    public partial class SoundSystem : BaseSystem<SoundSystem>, IListenable, IAudioSystem
    {
        #region Properties
        
        public AudioMixerGroup AudioMixerGroup => soundMixerGroup;

        public AudioSource AudioSource => uiStaticAudioSource.AudioSource;
        public bool IsSoundEnabled { get => isSoundEnabled; private set => isSoundEnabled = value; }

        /// <summary>
        /// Wraps the field cached in Initialize, so it is null before Initialize runs.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem;

        /// <summary>
        /// The sounds the SoundComponents registered: each type's position in SoundsList, and the
        /// position the next one gets.
        /// </summary>
        public Dictionary<SoundType, int> SoundEnumIndexDictionary { get; } = new Dictionary<SoundType, int>();
        /// <summary>
        /// Public so SoundComponent can advance it in step with SoundsList.
        /// </summary>
        public int SoundListIndex { get; set; }
        public List<Sound> SoundsList { get; } = new List<Sound>();
        
        #endregion

        #region Serialized Fields

        [SerializeField] private AudioMixerGroup soundMixerGroup;
        [SerializeField] private List<Sound> uiSounds;
        
        private StaticAudioSource<Sound> uiStaticAudioSource;
        /// <summary>
        /// Has no initializer, so sound starts off until the remote value or a stored value turns
        /// it on.
        /// </summary>
        [SavedAs] private bool isSoundEnabled;
        [SavedAs] private bool isRemoteSoundSet;

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        #endregion

        #region Public Methods

        public override void Initialize()
        {
            uiStaticAudioSource = new StaticAudioSource<Sound>(soundMixerGroup, transform);

            // Restores the UI source, enabled flag and remote-applied flag from the last session
            // when saved data exists: the save's values were loaded over this system as it registered.
            SoundSystem lastSession = this;

            //if lastSession is not null, get data from last session.
            if (lastSession != null && lastSession.uiStaticAudioSource != null)
            {
                uiStaticAudioSource = lastSession.uiStaticAudioSource;
                uiStaticAudioSource.OwnerTransform = transform;
                uiStaticAudioSource.CreateSource();
                isSoundEnabled = lastSession.isSoundEnabled;
                // Restoring this flag keeps the remote value from being applied again over the
                // player's choice.
                isRemoteSoundSet = lastSession.isRemoteSoundSet;
            }
            
            _remoteConfigurationSystem = RemoteConfigurationSystem.Instance;

            if (!isRemoteSoundSet)
            {
                // With the flag unset and sound off, a remote true differs from the current state,
                // so ChangeSoundStatus turns sound on and saves. A remote false matches, so
                // nothing toggles and nothing is saved here.
                bool isSoundOn = remoteConfigurationSystem.GetBool("sfx_sound_status");
                SetRemoteSound(isSoundOn);
            }
            else
            {
                SetDefaults();
            }
        }
        
        public override void SetDefaults()
        {
            // Writes the stored flag back through its property, leaving the value as loaded.
            IsSoundEnabled = isSoundEnabled;
        }
        
        #region SetStatus

        public void SetRemoteSound(bool isSoundOn)
        {
            // Set before the toggle, so the save inside ChangeSoundStatus includes it.
            isRemoteSoundSet = true;

            if (isSoundOn != isSoundEnabled)
            {
                ChangeSoundStatus();
            }
        }
        
        #endregion

        public void Play(ISoundable soundable, Sound sound)
        {
            if(!IsSoundEnabled) return;

            var soundAudioSource = soundable.AudioSource;

            soundAudioSource.clip = sound.Clip;
            soundAudioSource.volume = sound.Volume;
            soundAudioSource.pitch = sound.Pitch;
            soundAudioSource.Play();
        }

        public bool ChangeSoundStatus()
        {
            // No source is stopped or started here, because each effect is played per call and
            // each play checks the flag.
            IsSoundEnabled = !IsSoundEnabled;
            
            // SAVE
            SaveSystem.Instance.Save(this);
            
            EventManager.Send(SoundStatusChangedEvent.Create(IsSoundEnabled));

            return IsSoundEnabled;
        }
        #endregion
        
        #region Private Methods
        
        private ISoundData GetSoundData(string name = default, SoundType musicType = default)
        {
            ISoundData soundData = null;

            if (musicType != SoundType.None)
            {
                // Picks at random among the UI sounds of that type. No match gives Range(0, 0) = 0
                // on an empty list, which throws. The name branch uses First, which throws when no
                // name matches.
                var soundDataList = uiSounds.Where(x => x.TypeEnum == musicType).ToList();
                var randomIndex = UnityEngine.Random.Range(0, soundDataList.Count);
                soundData = soundDataList[randomIndex];
            }
            else
            {
                soundData = uiSounds.First(x => x.Name == name);
            }
            return soundData;
        }

        #endregion

        #region UI

        public void PlayUI(ISoundData soundData = default, string name = default, SoundType musicType = default)
        {
            // Given data is used as is. Only a null value triggers the lookup by name or type.
            if (soundData != null)
            {
            }
            else
            {
                soundData = GetSoundData(name, musicType);
            }
            
            // Data that is not a Sound reaches the source as null.
            uiStaticAudioSource.Play(soundData as Sound);
        }
        #endregion
    }
}
