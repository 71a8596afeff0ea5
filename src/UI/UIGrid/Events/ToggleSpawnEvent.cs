using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.UIGrid.Events
{
    /// <summary>
    /// Carries a box grid and whether despawning is allowed for it. Create sends the event
    /// immediately, so listeners run before it returns.
    /// </summary>
    public class ToggleSpawnEvent : CustomEvent
    {
        public BaseBoxGrid BaseBoxGrid { get; private set; }
        public bool IsDespawnAvalible { get; private set; }

        public static ToggleSpawnEvent Create(BaseBoxGrid baseBoxGrid, bool isDespawnAvailable)
        {
            var toggleSpawnEvent = new ToggleSpawnEvent()
            {
                BaseBoxGrid = baseBoxGrid,
                IsDespawnAvalible = isDespawnAvailable
            };
            EventManager.Send(toggleSpawnEvent);
            return toggleSpawnEvent;
        }
    }
}
