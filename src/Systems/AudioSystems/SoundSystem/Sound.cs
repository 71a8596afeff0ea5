/*
 * A sound-effect asset created from the editor menu. It exposes its serialized type, name, clip,
 * volume, pitch and source data through the sound-data interface. It has no loop field and always
 * reports no looping. It reports its own volume as a fixed volume and reports itself disabled
 * while the sound system's enabled flag is off. The nested SoundParameters class holds the
 * per-play settings that SoundComponent.PlaySound applies instead of the asset's volume and pitch.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    [CreateAssetMenu]
    public class Sound : ScriptableObject, ISoundData
    {
        #region Properties

        public int Type => (int) type;

        public SoundType TypeEnum => type;
        
        public string Name => name;
        
        public AudioClip Clip => clip;

        public float Volume => volume;

        public float Pitch => pitch;

        /// <summary>
        /// Effects are played once, not looped.
        /// </summary>
        public bool Loop => false;

        public IAudioableData AudioableData => audioableData;

        public bool IsFixedVolume => true;

        public float FixedVolume => volume;

        public bool IsDisabled => !SoundSystem.Instance.IsSoundEnabled;

        #endregion

        #region Serialized Fields
        
        [SerializeField] private SoundType type;
        [SerializeField] private string name;
        [SerializeField] private AudioClip clip;
        [SerializeField, Range(0f, 1f)] private float volume;
        [SerializeField, Range(-3f, 3f)] private float pitch;
        [SerializeField] private AudioableData audioableData;

        #endregion

        /// <summary>
        /// The source settings one play of a sound asks for.
        /// </summary>
        public class SoundParameters
        {
            /// <summary>
            /// Public fields with no initializers, so any value a caller leaves unset stays 0,
            /// including volume and pitch.
            /// </summary>
            public float Volume;
            public float Pitch;
            /// <summary>
            /// Given to AudioSource.priority, where 0 is the highest priority and 256 the lowest.
            /// </summary>
            public int Priority;
            public bool Loop;
            /// <summary>
            /// Given to AudioSource.spatialBlend, where 0 is fully 2D and 1 fully 3D.
            /// </summary>
            public float SpatialBlend;
        }
    }
}
