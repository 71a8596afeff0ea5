namespace LanroTra.Systems.Levels
{
    /// <summary>
    /// The system that picks, loads and advances the levels.
    /// </summary>
    public interface ILevelSystem
    {
    }
}
