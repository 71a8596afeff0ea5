/*
 * Names the entries of the remote configuration; RemoteConfigurationSystem finds an entry by
 * exact, case-sensitive string equality, so a key missing from the shipped defaults reads as
 * false, as the caller's default, or as an empty list.
 */
namespace LanroTra.Systems.Publishing.RemoteConfig
{
    /// <summary>
    /// The keys of the remote configuration values.
    /// </summary>
    public static class RemoteConfigKeys
    {
        /// <summary>
        /// Each string is the constant's name without any trailing Key, so renaming a constant
        /// keeps its stored key, but editing a string makes every default entry saved under the old
        /// one stop matching.
        /// </summary>
        public const string NewInterActiveKey = "NewInterActive";
        public const string LEndInterKey = "LEndInter";
        public const string IsHelpAvailable = "IsHelpAvailable";
        public const string SecondInput = "SecondInput";
        public const string IsSkinShopActive = "IsSkinShopActive";
        public const string OpenBoxActive = "OpenBoxActive";
        public const string ObjectPoolPositionXKey = "ObjectPoolPositionX";
        public const string ObjectPoolPositionYKey = "ObjectPoolPositionY";
        public const string ObjectPoolPositionZKey = "ObjectPoolPositionZ";
        public const string ObjectPoolPitchConsKey = "ObjectPoolPitchCons";
        public const string ObjectPoolSecondColliderModeEnabled = "ObjectPoolSecondColliderModeEnabled";
        public const string USE_UI_BASKET = "USE_UI_BASKET";
        public const string LEVEL_HAND = "LEVEL_HAND";
        public const string BonusLevelPopUpCooldownTime = "BonusLevelPopUpCooldownTime";
        public const string BOX_INTER_AD_STATUS = "BOX_INTER_AD_STATUS";
        public const string InterstitialCooldown = "InterstitialCooldown";
        public const string IsZoningActive = "IsZoningActive";
        public const string StageCountOnButton = "StageCountOnButton";
    }
}
