using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using UI;
using UnityEngine;
using UnityEngine.Serialization;

namespace LanroTra.Zoning
{
    public class ZoningManager : MonoBehaviour
    {
        RemoteConfigurationSystem _remoteConfigurationSystem;
        /// <summary>
        /// Looked up on first access and cached through ??=; later reads reuse the same instance.
        /// </summary>
        RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= Systems.Systems.GetSystem<RemoteConfigurationSystem>();
        
        LevelSystem _levelSystem;
        LevelSystem levelSystem => _levelSystem ??= Systems.Systems.GetSystem<LevelSystem>();

        [SerializeField] ZoningPanel zoningCanvas;
        [SerializeField] private GameObject background;

        /// <summary>
        /// Queried from remote config on every read rather than cached, so each check sees the
        /// current setting.
        /// </summary>
        private bool isZoningActive => remoteConfigurationSystem.IsZoningActive();

        private void Awake()
        {
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }


        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
        }
    }
}
