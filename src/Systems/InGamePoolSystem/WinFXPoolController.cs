/*
 * Pool controller for the win particle effect. SetWinFx spawns the serialized prefab at a given
 * pose through the base pool, so it reuses a hidden instance when one exists.
 */
using UnityEngine;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class WinFXPoolController : BaseInGamePoolController<ParticleSystem>
    {
        [SerializeField] private ParticleSystem winFXPrefab;
        
        public ParticleSystem SetWinFx(Vector3 position, Quaternion rotation)
        {
            return Spawn(winFXPrefab, position, rotation);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
        }
    }
}
