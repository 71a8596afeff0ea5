/*
 * Plays background music through one shared audio source routed to the music mixer group.
 * Initialize creates that source, reattaches it to this object with the stored enabled flag, and,
 * unless a clip is already playing, starts a Music1 track when the remote "main_menu_music" flag
 * is on. Play, Pause, UnPause and Stop pick a track from the serialized list and pass it to the
 * source, and all four return early while music is disabled. ChangeMusicStatus flips the flag,
 * starts or stops the music, saves the system and broadcasts the new state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using LanroTra.Systems.AudioSystems.MusicSystem.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;

namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    [DisallowMultipleComponent]
    public partial class MusicSystem : BaseSystem<MusicSystem>, IAudioSystem
    {
        #region Properties

        public AudioSource AudioSource => staticAudioSource.AudioSource;
        public AudioMixerGroup AudioMixerGroup => musicMixerGroup;
        
        public bool IsMusicEnabled { get => isMusicEnabled; private set => isMusicEnabled = value; }

        #endregion

        #region Serialized Fields

        [SerializeField] private AudioMixerGroup musicMixerGroup;
        [SerializeField] private List<Music> musicList;
        
        private StaticAudioSource<Music> staticAudioSource;
        /// <summary>
        /// Marked for the save system. It starts true, so music is on until a stored value says
        /// otherwise.
        /// </summary>
        [SavedAs] private bool isMusicEnabled = true;

        #endregion

        #region Public Methods

        public override void Initialize()
        {
            staticAudioSource = new StaticAudioSource<Music>(musicMixerGroup, transform);

            // A saved session restores the source, its settings and the enabled flag instead of
            // the fresh source created above.
            // The save's values were loaded over this system as it registered.
            var lastSession = this;

            bool isBackgroundMusicPlaying = default;
                
            //if lastSession is not null, get data from last session.
            if (lastSession != null && lastSession.staticAudioSource != null)
            {
                staticAudioSource = lastSession.staticAudioSource;
                // The source is pointed at this object's transform before CreateSource runs on it.
                staticAudioSource.OwnerTransform = transform;
                staticAudioSource.CreateSource();
                isMusicEnabled = lastSession.isMusicEnabled;
                
                // A clip that is already playing counts as running background music, so the
                // remote-config start below is skipped and the track is not restarted.
                if (staticAudioSource.AudioSource.isPlaying)
                {
                    isBackgroundMusicPlaying = true;
                }
            }

            if (!isBackgroundMusicPlaying)
            {
                // PlayAsync goes through Play, so nothing starts here while music is disabled,
                // even when the remote flag is true.
                if (RemoteConfigurationSystem.Instance.GetBool("main_menu_music")) PlayAsync();
            }
                
            SetDefaults();
        }

        public void Play(string name = default, MusicType musicType = default)
        {
            if(!IsMusicEnabled) return;

            var dataToPlay = GetMusicData(name, musicType);

            // GetMusicData only returns entries of musicList, which are Music assets, so this cast
            // does not turn a found track into null.
            staticAudioSource.Play(dataToPlay as Music);
        }

        public void Pause()
        {
            if(!IsMusicEnabled) return;
            
            staticAudioSource.Pause();
        }

        public void UnPause(string name = default, MusicType musicType = default)
        {
            if(!IsMusicEnabled) return;
            
            var dataToPlay = GetMusicData(name, musicType);
            
            staticAudioSource.UnPause(dataToPlay as Music);
        }

        public void Stop()
        {
            if(!IsMusicEnabled) return;
            
            staticAudioSource.Stop();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the background music: a clip of the game's music type.
        /// </summary>
        private void PlayAsync()
        {
            Play(musicType: MusicType.Music1);
        }

        /// <summary>
        /// Choosing by type takes priority. The name is used only when the type is MusicType.None.
        /// </summary>
        private IMusicData GetMusicData(string name = default, MusicType musicType = default)
        {
            IMusicData musicData = null;

            if (musicType != MusicType.None)
            {
                var soundDataList = musicList.Where(x => x.TypeEnum == musicType).ToList();
                // Random.Range with int bounds excludes the maximum, so three matching tracks give
                // an index from 0 to 2. If no track has the type, the count is 0, Range(0, 0)
                // returns 0, and indexing the empty list throws.
                var randomIndex = UnityEngine.Random.Range(0, soundDataList.Count);
                musicData = soundDataList[randomIndex];
            }
            else
            {
                // First throws InvalidOperationException when no track has that name.
                musicData = musicList.First(x => x.Name == name);
            }

            return musicData;
        }

        public bool ChangeMusicStatus()
        {
            // The flag is flipped first, so the new state decides whether music starts or stops.
            IsMusicEnabled = !IsMusicEnabled;
            
            if (IsMusicEnabled)
            {
                PlayAsync();
            }
            else
            {
                // The source is stopped directly rather than through Stop, because Stop returns
                // early while music is disabled, which is now the case.
                staticAudioSource.Stop();
            }
            
            // SAVE
            SaveSystem.Instance.Save(this);
            
            // The save above already holds the new flag when listeners receive the event.
            EventManager.Send(MusicStatusChangedEvent.Create(IsMusicEnabled));

            return IsMusicEnabled;
        }

        #endregion
    }
}
