using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    public interface IListenableData
    {
        /// <summary>
        /// A plain int here. Derived interfaces add TypeEnum with their own enum type.
        /// </summary>
        int Type { get; }
        string Name { get; }
        AudioClip Clip { get; }
        float Volume { get;  }
        float Pitch { get;  }
        bool Loop { get; }
        /// <summary>
        /// The shared source settings that StaticAudioSource applies on each play.
        /// </summary>
        IAudioableData AudioableData { get; }
        /// <summary>
        /// When set, FixedVolume is played instead of the shared settings' volume.
        /// </summary>
        bool IsFixedVolume { get; }
        float FixedVolume { get; }
        /// <summary>
        /// True while its system is switched off; the source is then muted.
        /// </summary>
        bool IsDisabled { get; }
    }
}
