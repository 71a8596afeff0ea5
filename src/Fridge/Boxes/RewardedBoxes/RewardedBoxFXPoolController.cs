/*
 * Pools rewarded box particle effects. While initialized, it listens for
 * RewardedBoxParticleRequestedEvent. For each event it spawns a particle from the prefab under
 * this transform and shows it. After a random delay of up to 0.3 seconds, the particle appears at
 * the event's transform data.
 */
using System.Collections;
using LanroTra.Fridge.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.InGamePoolSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Fridge.Boxes.RewardedBoxes
{
    public class RewardedBoxFXPoolController : BaseInGamePoolController<RewardedBoxParticleController>
    {
        [SerializeField] private RewardedBoxParticleController prefab;
        private Vector3 offset;

        public override void Initialize()
        {
            // Handlers are registered before base initialization and removed before base
            // tear-down.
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
            // The handler ignores null, so this call spawns nothing after despawning.
            OnRewardedBoxParticleRequested(null);
        }

        private void RegisterEvents()
        {
            EventManager.RegisterHandler<RewardedBoxParticleRequestedEvent>(OnRewardedBoxParticleRequested);
        }

        private void UnregisterEvents()
        {
            EventManager.UnregisterHandler<RewardedBoxParticleRequestedEvent>(OnRewardedBoxParticleRequested);
        }


        private void OnRewardedBoxParticleRequested(RewardedBoxParticleRequestedEvent obj)
        {
            if (obj == null) return;
            StartCoroutine(SpawnRewardBoxParticle(obj.TransformData));
        }

        private IEnumerator SpawnRewardBoxParticle(TransformData transformData)
        {
            var particle = Spawn(prefab, transform);
            particle.Show();
            // Particles requested together appear at different moments, each 0 to 0.3 seconds
            // after being shown.
            yield return new WaitForSeconds(Random.Range(0, .3f));
            particle.Appear(transformData);
        }
    }
}
