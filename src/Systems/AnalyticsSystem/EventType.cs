namespace LanroTra.Systems.AnalyticsSystem
{
    /// <summary>
    /// The analytics stream a named event is reported to.
    /// </summary>
    public enum EventType
    {
        FE
    }
}
