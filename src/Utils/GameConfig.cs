namespace LanroTra.Utils
{
    public static class GameConfig
    {
        /// <summary>
        /// How far above the level the shop preview is built, out of the main camera's sight.
        /// </summary>
        public const float OFFSCREEN_OFFSET = 100f;
    }
}
