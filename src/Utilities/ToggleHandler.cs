/*
 * Keeps a UI Toggle on the same GameObject in step with the music setting and forwards each change
 * to one of two UnityEvents, chosen by the new value.
 */
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LanroTra.Utilities
{
    public class ToggleHandler : MonoBehaviour
    {
        private Toggle _connectedToggle;
        private Toggle connectedToggle => _connectedToggle.IsNotNull() ? _connectedToggle : GetComponent<Toggle>();
        
        public UnityEvent OnToggleIsOnAction;
        public UnityEvent OnToggleIsOffAction;

        private void Awake()
        {
            // The state is set before the listener is added, so this assignment does not reach
            // OnValueChanged; the explicit call below then fires the matching event once.
            connectedToggle.isOn = MusicSystem.Instance.IsMusicEnabled;
            if (connectedToggle)
            {
                connectedToggle.onValueChanged.AddListener(OnValueChanged);
            }

            OnValueChanged(connectedToggle.isOn);
        }

        private void OnValueChanged(bool isOn)
        {
            if (isOn)
            {
                OnToggleIsOnAction?.Invoke();
            }
            else
            {
                OnToggleIsOffAction?.Invoke();
            }
        }
    }
}
