namespace LanroTra.Systems.App
{
    public enum AppQuality
    {
        /// <summary>
        /// Low is 0 and the default. Members rise in declaration order, so comparisons like &gt;=
        /// Medium follow that order.
        /// </summary>
        Low,
        Medium,
        High
    }
}
