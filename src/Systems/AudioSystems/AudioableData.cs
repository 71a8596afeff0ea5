/*
 * Asset, made from the editor's Create menu, that holds shared playback settings and exposes them
 * read-only through IAudioableData. On every play, StaticAudioSource copies its priority, pitch,
 * pan, spatial blend, reverb mix and 3D settings onto an AudioSource. It copies the volume only
 * when the listenable data is not fixed-volume. Values are used exactly as entered in the
 * inspector.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    [CreateAssetMenu(menuName = "LanroTra/Create Audioable Data", fileName = "AudioableData", order = 0)]
    public class AudioableData : ScriptableObject, IAudioableData
    {
        [SerializeField] private int priority;
        [SerializeField] private float volume;
        [SerializeField] private float pitch;
        [SerializeField] private float stereoPan;
        [SerializeField] private float spatialBlend;
        [SerializeField] private float reverbZoneMix;
        [SerializeField] private ThreeDSoundSettings threeDSoundSettings;
        /// <summary>
        /// A ready source that components with these settings play on.
        /// </summary>
        [SerializeField] private AudioSource audioSource;

        public int Priority => priority;

        public float Volume => volume;

        public float Pitch => pitch;

        public float StereoPan => stereoPan;

        public float SpatialBlend => spatialBlend;

        public float ReverbZoneMix => reverbZoneMix;

        public ThreeDSoundSettings ThreeDSoundSettings => threeDSoundSettings;

        public AudioSource AudioSource => audioSource;
    }
}
