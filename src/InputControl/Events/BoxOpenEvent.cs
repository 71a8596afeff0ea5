using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class BoxOpenEvent : CustomEvent
    {
        #region Properties

        public BoxConroller BoxController { get; private set; }

        public BaseBoxGrid BaseBoxGrid { get; private set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// Builds the event through Create and fills both references; neither argument is
        /// checked, so listeners may receive null.
        /// </summary>
        public static BoxOpenEvent Create(BoxConroller boxController, BaseBoxGrid baseBoxGrid)
        {
            var gridUnitEvent = Create<BoxOpenEvent>();

            gridUnitEvent.BoxController = boxController;
            gridUnitEvent.BaseBoxGrid = baseBoxGrid;

            return gridUnitEvent;
        }

        #endregion
    }
}
