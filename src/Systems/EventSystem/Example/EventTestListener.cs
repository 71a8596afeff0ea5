/*
 * Logs each StartEvent message sent while this component is enabled, registering in OnEnable and
 * unregistering in OnDisable so a disabled listener is not called.
 */
using UnityEngine;

namespace LanroTra.Systems.EventSystem.Example
{
    public class EventTestListener : MonoBehaviour
    {
        private void OnEnable()
        {
            EventManager.RegisterHandler<StartEvent>(OnStartEvent);
        }

        private void OnDisable()
        {
            // The method group builds a delegate equal to the registered one, so Remove finds it.
            EventManager.UnregisterHandler<StartEvent>(OnStartEvent);
        }

        private void OnStartEvent(StartEvent startEvent)
        {
            Debug.Log("Message : " + startEvent.StartEventMessage);
        }
    }
}
