using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when a piece of the object with this id is taken back out of a box grid.
    /// </summary>
    public class DespawnedObjectsGridEvent : CustomEvent
    {
        public int ObjectID { get; private set; }

        public static DespawnedObjectsGridEvent Create(int id)
        {
            DespawnedObjectsGridEvent evt = Create<DespawnedObjectsGridEvent>();
            evt.ObjectID = id;
            return evt;
        }
    }
}
