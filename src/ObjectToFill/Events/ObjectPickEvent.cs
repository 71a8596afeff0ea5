using LanroTra.Baskets.Pool;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when the player takes an object from a basket into hand, with where it was taken.
    /// </summary>
    public class ObjectPickEvent : CustomEvent
    {
        private BasketObject basketObject;

        public Vector3 PickPosition { get; private set; }

        public BasketObject GetObject() => basketObject;

        public static ObjectPickEvent Create(BasketObject basketObject, Vector3 pickPosition)
        {
            ObjectPickEvent objectPickEvent = Create<ObjectPickEvent>();
            objectPickEvent.basketObject = basketObject;
            objectPickEvent.PickPosition = pickPosition;
            return objectPickEvent;
        }
    }
}
