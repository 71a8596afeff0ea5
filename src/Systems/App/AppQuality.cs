namespace LanroTra.Systems.App
{
    public enum AppQuality
    {
        /// <summary>
        /// LOW is 0 and the default. Members rise in declaration order, so comparisons like &gt;=
        /// MEDIUM follow that order.
        /// </summary>
        VERYLOW = -1,
        LOW,
        MEDIUM,
        HIGH
    }
}
