namespace LanroTra.Systems
{
    /// <summary>
    /// Script execution orders of the systems that must initialize before the others (SaveSystem
    /// runs first at -9999, then LevelSystem; SceneSystem at -100).
    /// </summary>
    public static class ExecutionOrders
    {
        public const int LEVEL_SYSTEM = -9000;
        public const int APP_SYSTEM = -5000;
        public const int SYSTEM_GAME_STATE = -1000;
        /// <summary>
        /// Before the systems and objects of the default order that ask it for the equipped skins.
        /// </summary>
        public const int INVENTORY_SYSTEM = -500;
        /// <summary>
        /// After the systems of the default order, the remote configuration it reads among them.
        /// </summary>
        public const int SOUND_SYSTEM = 100;
    }
}
