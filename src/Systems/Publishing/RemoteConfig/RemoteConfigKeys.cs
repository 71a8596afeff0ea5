namespace LanroTra.Systems.Publishing.RemoteConfig
{
    /// <summary>
    /// The keys of the remote configuration values.
    /// </summary>
    public static class RemoteConfigKeys
    {
        public const string NewInterActiveKey = "NewInterActive";
        public const string LEndInterKey = "LEndInter";
        public const string IsHelpAvailable = "IsHelpAvailable";
        public const string SecondInput = "SecondInput";
        public const string IsSkinShopActive = "IsSkinShopActive";
        public const string OpenBoxActive = "OpenBoxActive";
    }
}
