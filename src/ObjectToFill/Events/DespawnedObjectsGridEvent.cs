using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// A piece of the object with this id taken back out of a box grid (the tiles count their
    /// basket's pieces by InLevelCountEvent instead).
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
