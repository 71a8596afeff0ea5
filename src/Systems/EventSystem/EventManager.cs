/*
 * Type-keyed publish and subscribe with nothing to instantiate: each CustomEvent subtype gets its
 * own handler list, because each closed EventHandlers<T> type has its own static _instance.
 * RegisterHandler, UnregisterHandler and Send forward to that list. T is the static type at the
 * call site, so an event sent as StartEvent reaches only StartEvent handlers and not those
 * registered for CustomEvent.
 */
using System;
using System.Collections.Generic;

namespace LanroTra.Systems.EventSystem
{
    public class EventManager
    {
        public class EventHandlers<EventType> where EventType : CustomEvent
        {
            private List<Action<EventType>> handlers = new List<Action<EventType>>();
            /// <summary>
            /// One per event type, created on first use by the instance getter and kept for the
            /// rest of the run.
            /// </summary>
            private static EventHandlers<EventType> _instance;
            
            private static EventHandlers<EventType> instance
            {
                get
                {
                    if (_instance == null)
                        _instance = new EventHandlers<EventType>();
                    return _instance;
                }
            }
            
            public static void Register(Action<EventType> handler)
            {
                // Duplicates are not checked, so adding the same delegate twice makes it run twice
                // per Send.
                instance.handlers.Add(handler);
            }
            
            public static void Unregister(Action<EventType> handler)
            {
                // Remove drops only the first equal delegate and does nothing if none is found.
                instance.handlers.Remove(handler);
            }

            public static void Handle(EventType eventData)
            {
                // Handlers run synchronously in registration order; with none registered, Send
                // does nothing. A copy is walked, so a handler may unregister during the send.
                foreach (Action<EventType> handler in instance.handlers.ToArray())
                    handler(eventData);
            }
        }

        #region Method Invokers

        public static void RegisterHandler<EventType>(Action<EventType> handler) where EventType: CustomEvent
        {
            EventHandlers<EventType>.Register(handler);
        }
        
        public static void UnregisterHandler<EventType>(Action<EventType> handler) where EventType: CustomEvent
        {
            EventHandlers<EventType>.Unregister(handler);
        }

        public static void Send<EventType>(EventType eventData) where EventType : CustomEvent
        {
            EventHandlers<EventType>.Handle(eventData);
        }

        #endregion
    }
}
