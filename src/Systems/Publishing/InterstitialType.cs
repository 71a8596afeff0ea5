/*
 * Lists the occasions that an interstitial request can be tagged with.
 */
namespace LanroTra.Systems.Publishing
{
    public enum InterstitialType
    {
        RestartLevel,
        LevelEndFridgeClose,
        LevelEndNoThanks,
        NextLevelButton,
        BoxReturnButton,
        BoxInter,
    }
}
