/*
 * Wraps one AudioSource on a GameObject it creates itself and configures that source from
 * listenable data just before each play. CreateSource must run first, because until then the
 * source is null and Play, Pause, UnPause and Stop do nothing. Each Play copies the clip, loop,
 * priority, volume, mute, AudioableData settings and 3D settings onto the one source. These
 * settings stay on the source until the next play overwrites them.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    public class StaticAudioSource<TListenableData> where TListenableData : IListenableData
    {
        private AudioSource audioSource;
        private AudioMixerGroup audioMixerGroup;

        public AudioSource AudioSource => audioSource;

        public Transform OwnerTransform { get; set; }

        /// <summary>
        /// Its owner builds the source through CreateSource.
        /// </summary>
        public StaticAudioSource(AudioMixerGroup audioMixerGroup, Transform ownerTransform)
        {
            this.audioMixerGroup = audioMixerGroup;
            OwnerTransform = ownerTransform;
        }

        public void CreateSource()
        {
            var gameObject = CreateAudioSourceGameObject();
            SetAudioSource(gameObject);
        }

        public void Play(IListenableData listenableData, bool playOneShot = true)
        {
            // A disabled source is skipped before any settings are written, so its previous clip
            // and settings stay in place.
            if (!audioSource || !audioSource.enabled)
            {
                return;
            }

            SetSourceToListenableData(listenableData);

            // PlayOneShot does not use the loop flag, so looping data only loops when playOneShot
            // is false.
            if (playOneShot)
            {
                audioSource.PlayOneShot(audioSource.clip);
            }
            else
            {
                audioSource.Play();
            }
        }

        public void Pause()
        {
            if (audioSource) audioSource.Pause();
        }

        /// <summary>
        /// Resumes the paused clip; a source holding another clip plays the given one instead.
        /// </summary>
        public void UnPause(IListenableData listenableData)
        {
            if (!audioSource) return;

            // With the same clip, playback resumes from the paused position; otherwise Play
            // restarts with playOneShot false so the loop setting takes effect.
            if (audioSource.clip == listenableData.Clip)
                audioSource.UnPause();
            else
                Play(listenableData, false);
        }

        public void Stop()
        {
            if (audioSource) audioSource.Stop();
        }

        private void SetSourceToListenableData(IListenableData listenableData)
        {
            if (audioSource == null || !audioSource.enabled)
            {
                return;
            }

            audioSource.clip = listenableData.Clip;

            audioSource.priority = listenableData.AudioableData.Priority;
            audioSource.loop = listenableData.Loop;
            // A fixed volume on the listenable data overrides the shared asset's volume; for
            // example, a FixedVolume of 0.3 plays at 0.3 whatever the AudioableData holds.
            audioSource.volume = listenableData.IsFixedVolume
                ? listenableData.FixedVolume
                : listenableData.AudioableData.Volume;

            audioSource.pitch = listenableData.AudioableData.Pitch;
            audioSource.panStereo = listenableData.AudioableData.StereoPan;
            audioSource.spatialBlend = listenableData.AudioableData.SpatialBlend;
            audioSource.reverbZoneMix = listenableData.AudioableData.ReverbZoneMix;
            // Disabled data still plays, only muted, so the clip still advances on the source.
            audioSource.mute = listenableData.IsDisabled;
            audioSource.dopplerLevel = listenableData.AudioableData.ThreeDSoundSettings.DopplerLevel;
            audioSource.spread = listenableData.AudioableData.ThreeDSoundSettings.Spread;
            audioSource.rolloffMode = listenableData.AudioableData.ThreeDSoundSettings.VolumeRolloff;
            audioSource.minDistance = listenableData.AudioableData.ThreeDSoundSettings.DistanceMin;
            audioSource.maxDistance = listenableData.AudioableData.ThreeDSoundSettings.DistanceMax;

            // The custom distance curve is set only when the rolloff mode copied above is Custom
            // and the source does not ignore listener volume; in all other cases any earlier curve
            // is left as it was.
            if (!audioSource.ignoreListenerVolume)
            {
                if (audioSource.rolloffMode == AudioRolloffMode.Custom)
                {
                    audioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff,
                        listenableData.AudioableData.ThreeDSoundSettings.DistanceCurve);
                }
            }
        }

        private GameObject CreateAudioSourceGameObject()
        {
            // The object is created without a parent, and the settings below bypass all effects
            // and reverb zones and keep it silent until Play is called.
            var gameObject = new GameObject("AudioSource");
            var audioSource = gameObject.AddComponent<AudioSource>();

            audioSource.loop = false;
            audioSource.bypassEffects = true;
            audioSource.bypassListenerEffects = true;
            audioSource.bypassReverbZones = true;
            audioSource.playOnAwake = false;


            return gameObject;
        }

        private void SetAudioSource(GameObject gameObject)
        {
            audioSource = gameObject.GetComponent<AudioSource>();
        }
    }
}
