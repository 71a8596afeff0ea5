namespace LanroTra.Systems.Levels.Attributes
{
    /// <summary>
    /// The file and menu names of the level assets.
    /// </summary>
    public static class LevelConstants
    {
        public const string FILENAME = "Level";
        public const string BONUS_FILENAME = "BonusLevel";
        public const string LEVEL_MENU_NAME = "ScriptableObjects/Levels/Level";
    }
}
