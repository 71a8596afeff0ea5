/*
 * A data-free event the level grid manager sends when an unfinished grid with a rewarded basket is
 * unloaded.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    public class LevelIsNotWinnableEvent : CustomEvent
    {
        #region Static Methods

        public static LevelIsNotWinnableEvent Create()
        {
            var initEvent = Create<LevelIsNotWinnableEvent>();

            return initEvent;
        }

        #endregion
    }
}
