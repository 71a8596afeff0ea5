// Stand-in for Unity's audio (AudioSource, its modes, AudioMixerGroup): a source holds its settings and whether it
// plays; there is no sound device, so each sound a source starts is one log line ("sound NAME") unless it is muted.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum AudioSourceCurveType { CustomRolloff, SpatialBlend, ReverbZoneMix, Spread }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, panStereo, spatialBlend, reverbZoneMix = 1, dopplerLevel = 1, spread;
        public float minDistance = 1, maxDistance = 500;
        public int priority = 128;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
        public bool bypassEffects, bypassListenerEffects, bypassReverbZones;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        private bool isPaused;

        public void Play()
        {
            isPaused = false;
            Started(clip);
        }

        public void PlayOneShot(AudioClip oneShot) => Started(oneShot);

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= isPaused;
            isPaused = false;
        }

        public void Stop() => isPlaying = isPaused = false;

        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }

        private void Started(AudioClip started)
        {
            if (started == null) return;
            isPlaying = true;
            if (!mute) Debug.Log("sound " + started.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
