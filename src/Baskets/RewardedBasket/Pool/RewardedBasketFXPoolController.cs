/*
 * Plays pooled particle effects when a rewarded basket opens. It listens for the particle event
 * between Initialize and DeInitialize. For each event it starts a coroutine that spawns an effect
 * under this controller and shows it. The coroutine then waits one frame and makes the effect
 * appear at the event's transform, shifted by an offset.
 */
using System.Collections;
using LanroTra.Fridge.Boxes.RewardedBoxes;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Baskets.RewardedBasket.Pool
{
    public class RewardedBasketFXPoolController : BaseInGamePoolController<RewardedBoxParticleController>
    {
        [SerializeField] private RewardedBoxParticleController prefab;
        /// <summary>
        /// A shift added to the event's position before the effect appears.
        /// </summary>
        private Vector3 offset;

        public override void Initialize()
        {
            RegisterEvents();
            base.Initialize();
        }

        public override void DeInitialize()
        {
            UnregisterEvents();
            base.DeInitialize();
        }

        public override void DespawnAll()
        {
            base.DespawnAll();
        }

        private void RegisterEvents()
        {
            EventManager.RegisterHandler<RewardedBasketParticleEvent>(OnRewardedBasketParticle);
        }

        private void UnregisterEvents()
        {
            EventManager.UnregisterHandler<RewardedBasketParticleEvent>(OnRewardedBasketParticle);
        }

        private void OnRewardedBasketParticle(RewardedBasketParticleEvent obj)
        {
            // The work is done in a coroutine because the effect must be shown one frame before it
            // is positioned.
            StartCoroutine(SpawnBasketParticle(obj.TransformData));
        }

        private IEnumerator SpawnBasketParticle(TransformData transformData)
        {
            var particle = Spawn(prefab, transform);
            particle.Show();
            // This one-frame wait separates Show from Appear, so the effect is active for a frame
            // before it receives its position.
            yield return null;
            transformData.position += offset;
            particle.Appear(transformData);
        }
    }
}
