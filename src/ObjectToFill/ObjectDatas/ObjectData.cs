namespace LanroTra.ObjectToFill.ObjectDatas
{
    /// <summary>
    /// One column of an object's footprint: its rows, each holding the object's cells in depth.
    /// </summary>
    [System.Serializable]
    public class ObjectData
    {
        public ObjectRow[] objectRows = new ObjectRow[0];
    }

    [System.Serializable]
    public class ObjectRow
    {
        public ObjectCell[] grids = new ObjectCell[0];
    }

    /// <summary>
    /// A cell of a footprint; its type is what the cell turns into when the object leaves it (10
    /// leaves 11, every other type leaves a free cell).
    /// </summary>
    [System.Serializable]
    public class ObjectCell
    {
        public int gridType;
    }
}
