/*
 * Shows or hides the zoning panel and its background after each level load, according to a remote
 * config flag. The systems are looked up from Gybe only on first use and then cached. The panel
 * starts hidden in Awake. The level-loaded handler is registered only while the component is
 * enabled.
 */
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using UnityEngine;
using UnityEngine.Serialization;

namespace LanroTra.Zoning
{
    public class ZoningManager : MonoBehaviour
    {
        RemoteConfigurationSystem _remoteConfigurationSystem;
        RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();
        
        LevelSystem _levelSystem;
        LevelSystem levelSystem => _levelSystem ??= Gybe.GetSystem<LevelSystem>();

        [SerializeField] ZoningPanel zoningCanvas;
        [SerializeField] private GameObject background;

        /// <summary>
        /// Read anew on each access, so a change in remote config takes effect at the next level
        /// load.
        /// </summary>
        private bool isZoningActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsZoningActive);

        private void Awake()
        {
            zoningCanvas.Hide();
        }

        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }


        /// <summary>
        /// Each level load shows the zone and its levels, while zoning is on.
        /// </summary>
        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            background.SetActive(isZoningActive);
            if (isZoningActive)
                zoningCanvas.Show();
            else
                zoningCanvas.Hide();
        }
    }
}
