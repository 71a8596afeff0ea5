/*
 * Hands a cell's x and y index to listeners through EventManager; Create builds each event.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    /// <summary>
    /// Carries the cell being aimed at, or no cell.
    /// </summary>
    public class GridTargettedEvent : CustomEvent
    {
        /// <summary>
        /// A null index stands for no cell.
        /// </summary>
        public int? XIndex { get; private set; }
        public int? YIndex { get; private set; }

        public static GridTargettedEvent Create(int? xIndex, int? yIndex)
        {
            // The base Create stamps TimeStamp before the indices are set.
            var gridTargettedEvent = Create<GridTargettedEvent>();
            gridTargettedEvent.XIndex = xIndex;
            gridTargettedEvent.YIndex = yIndex;
            return gridTargettedEvent;
        }
    }
}
