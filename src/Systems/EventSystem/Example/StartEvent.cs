/*
 * Event data carrying one message string, which outside code can set only through Create.
 */
namespace LanroTra.Systems.EventSystem.Example
{
    public class StartEvent : CustomEvent
    {
        public string StartEventMessage { get; private set; }

        /// <summary>
        /// A null message is stored as given.
        /// </summary>
        public static StartEvent Create(string startEventMessage)
        {
            StartEvent eventData = new StartEvent();
            eventData.StartEventMessage = startEventMessage;
            return eventData;
        }
    }
}
