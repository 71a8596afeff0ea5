using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class FridgeControlInputEvent : CustomEvent
    {
        public EnumContainer.FridgeControlButtonType FridgeControlButtonType { get; private set; }

        #region Static Methods

        /// <summary>
        /// Carries the button that was pressed; listeners also react to the event type alone, for
        /// example by playing the fridge control click.
        /// </summary>
        public static FridgeControlInputEvent Create(EnumContainer.FridgeControlButtonType fridgeControlButtonType)
        {
            var fridgeControlInputEvent = Create<FridgeControlInputEvent>();
            fridgeControlInputEvent.FridgeControlButtonType = fridgeControlButtonType;

            return fridgeControlInputEvent;
        }

        #endregion
    }
}
