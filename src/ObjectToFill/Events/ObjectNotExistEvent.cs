using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when an object is asked for and none of it is left.
    /// </summary>
    public class ObjectNotExistEvent : CustomEvent
    {
        public int objectID { get; private set; }

        public static ObjectNotExistEvent Create(int id)
        {
            ObjectNotExistEvent evt = Create<ObjectNotExistEvent>();
            evt.objectID = id;
            return evt;
        }
    }
}
