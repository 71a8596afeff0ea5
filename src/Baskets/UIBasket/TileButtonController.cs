using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Baskets.UIBasket
{
    /// <summary>
    /// The button of a basket tile: a tap, or a click sent from code, selects its tile, and the
    /// button last clicked is kept for the strip.
    /// </summary>
    public class TileButtonController : MonoBehaviour, IPointerClickHandler
    {
        public enum TileButtonEvents { Clicked }

        private static TileButtonController lastSelected;

        public TileButtonController LastSelectedTileButtonController => lastSelected;

        public void OnPointerClick(PointerEventData eventData) => SendHandler(TileButtonEvents.Clicked);

        public void SendHandler(TileButtonEvents tileButtonEvent)
        {
            if (tileButtonEvent != TileButtonEvents.Clicked) return;
            lastSelected = this;
            GetComponent<Tile>().OnPointerClick();
        }
    }
}
