/*
 * Parameterless event that ProcessPurchase in IAPSystem sends once the no-ads product is
 * purchased.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.IAP
{
    public class NoAdsBuyEvent : CustomEvent
    {
        public static NoAdsBuyEvent Create()
        {
            return new NoAdsBuyEvent();
        }
    }
}
