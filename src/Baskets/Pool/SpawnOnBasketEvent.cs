using LanroTra.Systems.EventSystem;
using LanroTra.Utility.HelperClasses;

namespace LanroTra.Baskets.Pool
{
    /// <summary>
    /// Asks the basket pool to show a basket object in a basket, placed by the transform data.
    /// </summary>
    public class SpawnOnBasketEvent : CustomEvent
    {
        public BasketObject BasketObject { get; private set; }
        public TransformData TransformData { get; private set; }
        public BasketController BasketController { get; private set; }

        public static SpawnOnBasketEvent Create(BasketObject basketObject, TransformData transformData, BasketController basketController)
        {
            SpawnOnBasketEvent evt = Create<SpawnOnBasketEvent>();
            evt.BasketObject = basketObject;
            evt.TransformData = transformData;
            evt.BasketController = basketController;
            return evt;
        }
    }
}
