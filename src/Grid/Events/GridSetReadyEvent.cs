/*
 * An event that can carry a box grid and marks a level's grid as set up; the level grid manager
 * raises one after storing the grid count.
 */
using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    public class GridSetReadyEvent : CustomEvent
    {
        #region Properties

        public BaseBoxGrid BaseBoxGrid { get; private set; }

        #endregion

        #region Static Methods

        public static GridSetReadyEvent Create(BaseBoxGrid baseBoxGrid)
        {
            var boxControlInputEvent = Create<GridSetReadyEvent>();

            boxControlInputEvent.BaseBoxGrid = baseBoxGrid;

            return boxControlInputEvent;
        }

        #endregion
    }
}
