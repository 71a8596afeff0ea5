/*
 * Read-only audio source settings: priority, volume, pitch, stereo pan, spatial blend, reverb zone
 * mix and 3D sound settings.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace LanroTra.Systems.AudioSystems
{
    public interface IAudioableData
    {
        int Priority { get; }
        float Volume { get; }
        float Pitch { get; }
        float StereoPan { get; }
        float SpatialBlend { get; }
        float ReverbZoneMix { get; }
        ThreeDSoundSettings ThreeDSoundSettings { get; }
    }
}
