/*
 * Contract exposing a single read-only AudioMixerGroup for an audio system.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    public interface IAudioSystem
    {
        AudioMixerGroup AudioMixerGroup { get; }
    }
}
