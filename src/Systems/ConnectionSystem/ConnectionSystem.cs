/*
 * Starts a recurring connection-check coroutine with CHECK_INTERVAL on Initialize, and restarts it
 * with an interval argument of 1 when a no-ads purchase event arrives.
 */
using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.IAP;

namespace LanroTra.Systems.ConnectionSystem
{
    public partial class ConnectionSystem : BaseSystem<ConnectionSystem>
    {
        private Coroutine coroutine;

        /// <summary>
        /// True for any reachability other than NotReachable, whether through carrier data or a
        /// local network.
        /// </summary>
        public static bool InternetReachable => Application.internetReachability != NetworkReachability.NotReachable;

        public override void Initialize()
        {
            EventManager.RegisterHandler<NoAdsBuyEvent>(OnNoAdsBuyEvent);
            coroutine = StartCoroutine(CR_CheckConnection(CHECK_INTERVAL));
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
            EventManager.UnregisterHandler<NoAdsBuyEvent>(OnNoAdsBuyEvent);
        }


        private void OnNoAdsBuyEvent(NoAdsBuyEvent obj)
        {
            // The running check is stopped first, so the coroutine field only ever holds one check
            // coroutine.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            coroutine = StartCoroutine(CR_CheckConnection(1f));
        }
    }
}
