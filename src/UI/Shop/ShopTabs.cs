/*
 * Lists the shop tabs, grouped by fridge, box, basket and magnet, with Head and Magnet placed
 * last.
 */
namespace LanroTra.UI.Shop
{
    public enum ShopTabs
    {
        Fridge1,
        Fridge2,
        Fridge3,
        
        Box1,
        Box2,
        
        Basket1,
        Basket2,
        
        Magnet1,
        Magnet2,
        Magnet3,
        Head,
        Magnet,
    }
}
