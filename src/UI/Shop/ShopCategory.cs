/*
 * Lists the shop categories; Fridges is the zero default value.
 */
namespace LanroTra.UI.Shop
{
    public enum ShopCategory
    {
        Fridges,
        Boxes,
        Baskets,
        Magnets,
        Color,
    }
}
