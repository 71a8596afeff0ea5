/*
 * An example that plays the DenemeSound effect through this object's SoundComponent on each click.
 * RequireComponent ensures the component exists, and the property fetches it on first use and then
 * reuses it.
 */
using LanroTra.Systems.AudioSystems.SoundSystem.Components;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Example
{
    [RequireComponent(typeof(SoundComponent))]
    public class SoundClickDeneme : MonoBehaviour, IPointerClickHandler
    {
        SoundComponent soundComponent
        {
            get
            {
                // Unity's == null is also true for a destroyed component, so the lookup runs again
                // in that case.
                if (_soundComponent == null) _soundComponent = GetComponent<SoundComponent>();
                return _soundComponent;
            }
        }

        private SoundComponent _soundComponent;
        
        public void OnPointerClick(PointerEventData eventData)
        {
            soundComponent.Play(SoundType.DenemeSound);
        }
    }
}
