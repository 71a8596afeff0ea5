/*
 * Serializable settings pairing the IsAfkInterstitialActive flag with an integer AfkInterTimer.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace LanroTra.Inter
{
    [System.Serializable]
    public class AfkInterstital
    {
        public bool IsAfkInterstitialActive;
        public int AfkInterTimer;
    }
}
