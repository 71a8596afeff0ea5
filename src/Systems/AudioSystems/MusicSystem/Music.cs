/*
 * A music asset created from the editor menu. It exposes its serialized settings through the
 * music-data interface, reports its own volume as a fixed volume, and reports itself disabled
 * while the music system's enabled flag is off.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    [CreateAssetMenu]
    public class Music : ScriptableObject, IMusicData
    {
        #region Properties

        /// <summary>
        /// The enum is cast to its underlying int for callers that work with plain numbers.
        /// </summary>
        public int Type => (int) type;
        
        public MusicType TypeEnum => type;

        public string Name => name;

        public AudioClip Clip => clip;

        public float Volume => volume;

        public float Pitch => pitch;

        public bool Loop => loop;

        public IAudioableData AudioableData => audioableData;

        public bool IsFixedVolume => true;

        public float FixedVolume => volume;

        /// <summary>
        /// Reads the music system singleton on each access, so the asset follows the player's
        /// toggle without keeping any state of its own.
        /// </summary>
        public bool IsDisabled => !MusicSystem.Instance.IsMusicEnabled;

        #endregion

        #region Serialized Fields

        [SerializeField] private MusicType type;
        [SerializeField] private string name;
        [SerializeField] private AudioClip clip;
        [SerializeField, Range(0f, 1f)] private float volume;
        [SerializeField, Range(-3f, 3f)] private float pitch;
        [SerializeField] private bool loop;
        [SerializeField] private AudioableData audioableData;

        #endregion
    }
}
