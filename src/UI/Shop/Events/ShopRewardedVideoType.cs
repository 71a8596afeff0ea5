/*
 * Names the two kinds of rewarded video that shop code tells apart.
 */
namespace LanroTra.UI.Shop.Events
{
    public enum ShopRewardedVideoType
    {
        UnlockRandom,
        RewardedVideoShopItem
    }
}
