/*
 * Carries no data, so only its arrival matters; Create sends a new instance and returns it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.UIGrid.Events
{
    public class SpawnDeactiveEvent : CustomEvent
    {
        public static SpawnDeactiveEvent Create()
        {
            var created = new SpawnDeactiveEvent();
            EventManager.Send(created);
            return created;
        }
    }
}
