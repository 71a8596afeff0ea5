/*
 * An event carrying the basket object to return to the pool. Create gets an instance through the
 * base Create and stores the object on it.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Baskets.Pool
{
    public class DespawnOnBasketEvent : CustomEvent
    {
        public BasketObject BasketObject { get; private set; }
        public static DespawnOnBasketEvent Create(BasketObject basketObject)
        {
            DespawnOnBasketEvent evt = Create<DespawnOnBasketEvent>();
            evt.BasketObject = basketObject;
            return evt;
        }
    }
}
