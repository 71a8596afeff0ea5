/*
 * Sends one StartEvent in Start; nothing is queued, so only handlers already registered receive
 * it.
 */
using UnityEngine;

namespace LanroTra.Systems.EventSystem.Example
{
    public class EventTestInvoker : MonoBehaviour
    {
        private void Start()
        {
            EventManager.Send(StartEvent.Create("This message was sent instantly!"));
        }
    }
}
