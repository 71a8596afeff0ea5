using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class FridgeControlInputEvent : CustomEvent
    {
        #region Static Methods

        /// <summary>
        /// Carries no data; listeners react only to the event type, for example by playing the
        /// fridge control click.
        /// </summary>
        public static FridgeControlInputEvent Create()
        {
            var fridgeControlInputEvent = CreateEvent<FridgeControlInputEvent>();

            return fridgeControlInputEvent;
        }

        #endregion
    }
}
