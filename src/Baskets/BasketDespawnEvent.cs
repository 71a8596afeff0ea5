/*
 * Carries no data; sending it makes every basket set up through Initialize unregister its handler
 * and destroy itself.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Baskets
{
    public class BasketDespawnEvent : CustomEvent
    {
        public static BasketDespawnEvent Create()
        {
            BasketDespawnEvent basketDespawnEvent = new BasketDespawnEvent();
            return basketDespawnEvent;
        }
    }
}
