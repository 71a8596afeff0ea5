using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when a placed object is taken off its box grid.
    /// </summary>
    public class DespawnObjectPoolableEvent : CustomEvent
    {
        public ObjectGridDataContainer ObjectGridDataContainer { get; private set; }

        public static DespawnObjectPoolableEvent Create(ObjectGridDataContainer objectGridDataContainer)
        {
            DespawnObjectPoolableEvent evt = Create<DespawnObjectPoolableEvent>();
            evt.ObjectGridDataContainer = objectGridDataContainer;
            return evt;
        }
    }
}
