using LanroTra.ObjectToFill.Place;

namespace LanroTra.Level.UI.Grid
{
    /// <summary>
    /// The baskets' grid of a level, named by the level's number, and the object it serves.
    /// </summary>
    public class UIGrid
    {
        public int GridID;
        public ObjectGridDataContainer ObjectDataContainer;
    }
}
