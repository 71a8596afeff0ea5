/*
 * Plays a UI sound on each click by handing the name of the assigned sound's type to the sound
 * system's UI lookup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Components
{
    public class UiSoundComponent : MonoBehaviour, IPointerClickHandler
    {
        #region Serialized Fields

        [SerializeField] private Sound sound;
        
        #endregion
        
        #region Public Methods

        public void OnPointerClick(PointerEventData eventData)
        {
            // The enum's name text is passed as the lookup name.
            SoundSystem.Instance.PlayUI(name: sound.TypeEnum.ToString());
        }

        #endregion
    }
}
