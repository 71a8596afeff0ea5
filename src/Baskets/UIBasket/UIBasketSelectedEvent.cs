/*
 * Event that tells every tile which tile was just selected.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Baskets.UIBasket
{
    public class UIBasketSelectedEvent : CustomEvent<UIBasketSelectedEvent>
    {
        public Tile SelectedTile { get; private set; }

        /// <summary>
        /// The argument is the clicked Tile, which is stored as SelectedTile.
        /// </summary>
        public static UIBasketSelectedEvent Create(Tile uiBasketGridController)
        {
            UIBasketSelectedEvent evt = Create();

            evt.SelectedTile = uiBasketGridController;

            return evt;
        }
    }
}
