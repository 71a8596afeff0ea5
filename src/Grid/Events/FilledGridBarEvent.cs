/*
 * Reports fill progress as a filled count and a total, both passed through unchanged; the level
 * grid manager sends one after every fill update.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    public class FilledGridBarEvent : CustomEvent
    {
        #region Properties

        public int FilledGrid { get; private set; }

        /// <summary>
        /// Zero when a fill arrives before the level's grid count, since the sender clears its
        /// total on unload.
        /// </summary>
        public int AllGrid { get; private set; }

        #endregion

        #region Static Methods

        public static FilledGridBarEvent Create(int filledGrid, int allGrid)
        {
            var filledGridBarEvent = Create<FilledGridBarEvent>();

            filledGridBarEvent.FilledGrid = filledGrid;
            filledGridBarEvent.AllGrid = allGrid;

            return filledGridBarEvent;
        }

        #endregion
    }
}
