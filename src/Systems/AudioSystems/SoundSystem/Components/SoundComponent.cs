/*
 * Lets a game object play registered sound effects on its own audio source. On Awake, each listed
 * sound is registered in the sound system's shared table. A type seen for the first time is
 * appended to the shared list under the next index. A type that is already registered is replaced
 * in this array by the shared entry, so components share one asset per type. The component then
 * takes its source from the audioable data or adds a new AudioSource. Both play methods look the
 * sound up by type in that table and do nothing while sound is off or there is no source.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Components
{
    public class SoundComponent : MonoBehaviour, ISoundable
    {
        #region Properties

        public Sound[] Sounds => sounds;

        public AudioSource AudioSource => audioSource;

        #endregion

        #region Serialized Fields

        [SerializeField] private AudioableData audioableData;
        [SerializeField] private Sound[] sounds;
        
        private AudioSource audioSource;

        #endregion

        #region Public Methods

        private void Awake()
        {
            // The array is walked from the end. If the array holds two sounds of type A, A2
            // registers first and A1 is replaced by A2.
            for (var index = sounds.Length - 1; index >= 0; index--)
            {
                var sound = sounds[index];

                if (!SoundSystem.Instance.SoundEnumIndexDictionary.ContainsKey(sound.TypeEnum))
                {
                    SoundSystem.Instance.SoundEnumIndexDictionary.Add(sound.TypeEnum, SoundSystem.Instance.SoundListIndex);
                    // The handed-out index equals the list position the sound is about to take, as
                    // long as the index and the list grow together.
                    SoundSystem.Instance.SoundListIndex++;
                    SoundSystem.Instance.SoundsList.Add(sound);
                }
                else
                {
                    sounds[index] = SoundSystem.Instance.SoundsList[SoundSystem.Instance.SoundEnumIndexDictionary[sound.TypeEnum]];
                }
            }

            CreateSource();
        }

        public void CreateSource()
        {
            if (audioableData != null)
            {
                audioSource = audioableData.AudioSource;
            }
            else
            {
                // Without audioable data, each component adds a fresh AudioSource to its own
                // object.
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        public void Play(SoundType soundType)
        {
            // Unity's implicit bool is also false for a destroyed source.
            if(!audioSource) return;
            // Nothing plays while sound is off, as in SoundSystem.Play.
            if(!SoundSystem.Instance.IsSoundEnabled) return;

            // The dictionary indexer throws KeyNotFoundException for a type no component has
            // registered.
            var sound = SoundSystem.Instance.SoundsList[SoundSystem.Instance.SoundEnumIndexDictionary[soundType]];;

            var sAudioSource = audioSource;
            sAudioSource.clip = sound.Clip;
            sAudioSource.volume = sound.Volume;
            sAudioSource.pitch = sound.Pitch;
            sAudioSource.Play();
        }

        /// <summary>
        /// Plays the registered sound for the type with the settings given for this play; nothing
        /// while sound is off.
        /// </summary>
        public void PlaySound(SoundType soundType, Sound.SoundParameters soundParameters)
        {
            if (!audioSource || !SoundSystem.Instance.IsSoundEnabled) return;

            // Only the clip comes from the registered sound. Volume, pitch and the other settings
            // come from the parameters, whereas Play uses the sound's own volume and pitch.
            audioSource.clip = SoundSystem.Instance.SoundsList[SoundSystem.Instance.SoundEnumIndexDictionary[soundType]].Clip;
            audioSource.volume = soundParameters.Volume;
            audioSource.pitch = soundParameters.Pitch;
            audioSource.priority = soundParameters.Priority;
            audioSource.loop = soundParameters.Loop;
            audioSource.spatialBlend = soundParameters.SpatialBlend;
            audioSource.Play();
        }

        #endregion
    }
}
