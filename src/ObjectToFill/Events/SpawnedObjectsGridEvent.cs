/*
 * Event that carries only an object ID, obtained through the base CustomEvent Create<T>() with
 * ObjectID set afterwards.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    public class SpawnedObjectsGridEvent : CustomEvent
    {
        public int ObjectID { get; private set; }

        public static SpawnedObjectsGridEvent Create(int id)
        {
            SpawnedObjectsGridEvent evt = Create<SpawnedObjectsGridEvent>();
            evt.ObjectID = id;
            return evt;
        }
    }
}
