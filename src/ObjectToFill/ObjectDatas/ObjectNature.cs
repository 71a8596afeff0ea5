namespace LanroTra.ObjectToFill.ObjectDatas
{
    /// <summary>
    /// How a placed object is taken out: a First object frees its cells, a Second one goes back
    /// whole with its parent.
    /// </summary>
    public enum ObjectNature
    {
        First,
        Second
    }
}
