/*
 * Holds a saved no-ads flag; buying it sets the flag and saves this system right away, so the
 * purchase is stored.
 */
using LanroTra.Systems.Save;
using UnityEngine;

namespace LanroTra.Systems.Premium
{
    /// <summary>
    /// Uygulamanın premium özelliklerini kontrol eden sistem
    /// </summary>
    public class PremiumSystem : BaseSystem<PremiumSystem>
    {
        [SavedAs] private bool hasNoAd;
    
        //-----------------------------------//-----------------------------------
        // PUBLIC METHODS
        //-----------------------------------
        public bool HasNoAd => hasNoAd;

        public void BuyHasNoAd()
        {
            hasNoAd = true;
            // The save comes directly after setting the flag, so the purchase does not wait for
            // any later save.
            SaveSystem.Instance.Save(this);
        }
    }
}
