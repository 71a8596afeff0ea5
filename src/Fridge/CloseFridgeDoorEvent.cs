/*
 * A data-free event marking that the fridge door closed; the in-game sound manager answers it with
 * the close sound.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge
{
    public class CloseFridgeDoorEvent : CustomEvent
    {
        #region Static Methods

        public static CloseFridgeDoorEvent Create()
        {
            var closeFridgeDoorEvent = Create<CloseFridgeDoorEvent>();

            return closeFridgeDoorEvent;
        }

        #endregion
    }
}
