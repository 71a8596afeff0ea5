using LanroTra.Systems.EventSystem;
using UnityEngine;
using UnityEngine.Pool;

namespace Code.Scripts.Fridge.Events
{
    /// <summary>
    /// Game event raised when a box is ready, sent through the shared CustomEvent system.
    /// </summary>
    public class BoxReadyEvent : CustomEvent
    {
        public static BoxReadyEvent Create()
        {
            return null;
        }
    }
}
