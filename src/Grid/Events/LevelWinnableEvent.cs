/*
 * Tells listeners that an unfinished level without a rewarded basket was unloaded, and carries the
 * star count the star system gives for that level.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    public class LevelWinnableEvent : CustomEvent
    {
        /// <summary>
        /// The stars the level has reached.
        /// </summary>
        public int Star { get; private set; }

        #region Static Methods

        public static LevelWinnableEvent Create(int star)
        {
            var initEvent = Create<LevelWinnableEvent>();
            initEvent.Star = star;

            return initEvent;
        }

        #endregion
    }
}
