using System.Collections;
using LanroTra.Settings;
using LanroTra.Systems.IAP;
using LanroTra.Systems.PopUp;
using UnityEngine;

namespace LanroTra.Systems.ConnectionSystem
{
    public partial class ConnectionSystem
    {
        /// <summary>
        /// Seconds between two looks at the connection.
        /// </summary>
        private const float CHECK_INTERVAL = 2f;

        /// <summary>
        /// After the delay, looks at the connection every CHECK_INTERVAL seconds while the game
        /// shows ads, and shows NoInternetPopup when it is offline; with no-ads owned it stops.
        /// </summary>
        private IEnumerator CR_CheckConnection(float delay)
        {
            yield return new WaitForSeconds(delay);

            while (!IAPSystem.IsNoAds)
            {
                if (!InternetReachable && !PopUpSystem.Instance.IsVisible<NoInternetPopup>())
                    PopUpSystem.Instance.ForceGet<NoInternetPopup>().Appear();

                yield return new WaitForSeconds(CHECK_INTERVAL);
            }
        }
    }
}
