#if FRIDGE_JOINED // Until the fridge part is built (see Game.csproj), the event carries no box or grid.
using LanroTra.Fridge.Boxes;
#endif
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.UIGrid.Events
{
    /// <summary>
    /// Carries a box grid and whether despawning is allowed for it. Create dispatches the event
    /// immediately, so listeners run before it returns.
    /// </summary>
    public class ToggleSpawnEvent : CustomEvent
    {
#if FRIDGE_JOINED // Until the fridge part is built (see Game.csproj), the event carries no box or grid.
        public BaseBoxGrid BaseBoxGrid { get; private set; }
#endif
        public bool IsDespawnAvalible { get; private set; }

#if FRIDGE_JOINED // Until the fridge part is built (see Game.csproj), the event carries no box or grid.
        public static ToggleSpawnEvent Create(BaseBoxGrid baseBoxGrid, bool isDespawnAvailable) => new ToggleSpawnEvent()
        {
            BaseBoxGrid = baseBoxGrid,
            IsDespawnAvalible = isDespawnAvailable
        }.Dispatch();
#endif
    }
}
