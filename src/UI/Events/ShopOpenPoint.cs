/*
 * Names where the shop was opened from: the main menu or the game end.
 */
namespace LanroTra.UI.Events
{
    public enum ShopOpenPoint
    {
        MainMenu,
        GameEnd
    }
}
