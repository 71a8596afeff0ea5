/*
 * Plain holder for the skin shop's enable flag, its cost and its SkinShopRwEarn value.
 */
namespace LanroTra.UI.Shop
{
    public class SkinShop
    {
        public bool IsSkinShopEnabled;
        public int SkinShopCost;
        public int SkinShopRwEarn;
    }
}
