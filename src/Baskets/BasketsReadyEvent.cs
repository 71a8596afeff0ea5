/*
 * Event that carries a list of basket controllers to every handler registered for
 * BasketsReadyEvent.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Baskets
{
    public class BasketsReadyEvent : CustomEvent<BasketsReadyEvent>
    {
        public List<BasketController> BasketController { get; private set; }
        
        public static BasketsReadyEvent Create(List<BasketController> basketController)
        {
            // Create() is the base CustomEvent factory; this overload then stores the list on the
            // event it returns.
            BasketsReadyEvent evt = Create();
            evt.BasketController = basketController;

            return evt;
        }
    }
}
