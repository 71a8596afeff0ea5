namespace LanroTra.Systems.Levels.Data
{
    /// <summary>
    /// How a level is played; the level controllers sit under LevelSystem in this order.
    /// </summary>
    public enum LevelGameplayViews
    {
        Normal,
        BasketBall
    }
}
