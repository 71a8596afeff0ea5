using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Baskets.RewardedBasket.Pool
{
    /// <summary>
    /// Pools rewarded basket particle controllers and spawns one per particle event.
    /// </summary>
    public class RewardedBasketFXPoolController : BaseInGamePoolController<RewardedBasketParticleController>
    {
        [SerializeField] private RewardedBasketParticleController prefab;
        /// <summary>
        /// Added to the requested position when a particle is placed.
        /// </summary>
        private Vector3 offset;

        public override void Initialize() { }
        public override void DeInitialize() { }

        public override void DespawnAll() { }

        private void RegisterEvents() { }

        private void UnregisterEvents() { }

        private void OnRewardedBasketParticle(RewardedBasketParticleEvent obj) { }

        /// <summary>
        /// Coroutine so spawning can be spread over frames.
        /// </summary>
        private IEnumerator SpawnBasketParticle(TransformData transformData) 
        {
            yield return null;
        }
    }
}
