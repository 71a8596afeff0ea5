using LanroTra.Fridge.Boxes;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class ResetGridEvent : CustomEvent
    {
        private ObjectGridDataContainer objectGridDataContainer;
        private BaseBoxGrid baseBoxGrid;
        private int[] gridTypes;

        public ObjectGridDataContainer GetCurrentObjectGridDataContainer() => objectGridDataContainer;
        public BaseBoxGrid GetCurrentBaseBoxGrid() => baseBoxGrid;
        /// <summary>
        /// The cell value a layer's cells are given back.
        /// </summary>
        public int GetGridType(int z) => gridTypes[z];

        #region Static Methods

        /// <summary>
        /// Names the object whose cells are given back, its grid, and the cell value for each
        /// layer.
        /// </summary>
        public static ResetGridEvent Create(ObjectGridDataContainer objectGridDataContainer, BaseBoxGrid baseBoxGrid, params int[] gridTypes)
        {
            var resetGridEvent = Create<ResetGridEvent>();
            resetGridEvent.objectGridDataContainer = objectGridDataContainer;
            resetGridEvent.baseBoxGrid = baseBoxGrid;
            resetGridEvent.gridTypes = gridTypes;

            return resetGridEvent;
        }

        #endregion
    }
}
