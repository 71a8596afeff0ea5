using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class ResetGridEvent : CustomEvent
    {
        #region Static Methods

        /// <summary>
        /// Carries no data; the event type alone is the signal to subscribers.
        /// </summary>
        public static ResetGridEvent Create()
        {
            var resetGridEvent = Create<ResetGridEvent>();

            return resetGridEvent;
        }

        #endregion
    }
}
