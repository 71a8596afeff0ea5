using System.Diagnostics;
using LanroTra.Systems.AnalyticsSystem;

namespace LanroTra.Systems.EventSystem
{
    /// <summary>
    /// Base of every event sent through EventManager. Named events carry the name that analytics
    /// reports them under.
    /// </summary>
    public abstract class CustomEvent
    {
        public string EventName { get; private set; }
        public EventType EventType { get; private set; }
        public long TimeStamp { get; set; }

        protected CustomEvent()
        {
        }

        protected CustomEvent(string eventName)
        {
            EventName = eventName;
        }

        protected CustomEvent(string eventName, EventType eventType)
        {
            EventName = eventName;
            EventType = eventType;
        }

        public static T Create<T>() where T : CustomEvent, new()
        {
            T customEvent = new T();
            customEvent.TimeStamp = Stopwatch.GetTimestamp();
            return customEvent;
        }
    }

    /// <summary>
    /// Base of the events that are made through their own parameterless Create.
    /// </summary>
    public abstract class CustomEvent<T> : CustomEvent where T : CustomEvent<T>, new()
    {
        public static T Create() => Create<T>();
    }
}
