/*
 * Shows the shop button once the remote config flag for the skin shop is on. Returning users get
 * it when gameplay starts, and new users get it once a level loads. OnEnable also checks right
 * away, so the button can appear without waiting for an event. The button is only ever switched on
 * here and never hidden. Handlers are added in OnEnable and removed in OnDisable, so only an
 * enabled component receives events.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.Utilities
{
    public class ShopButtonController: MonoBehaviour
    {
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;
        
        [SerializeField] private GameObject shopButton;
        [SerializeField] private GameObject notification;
        
        /// <summary>
        /// Prefers the live singleton and falls back to the cached field; Unity's object bool check
        /// makes a destroyed instance count as missing.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem => RemoteConfigurationSystem.Instance ? RemoteConfigurationSystem.Instance : _remoteConfigurationSystem;
        private LevelSystem levelSystem => LevelSystem.Instance ? LevelSystem.Instance : _levelSystem;

        private bool IsSkinShopActive
        {
            get
            {
                // Defaults to false, so when there is no remote config system the shop flag reads
                // as off.
                bool active = false;
                if (remoteConfigurationSystem)
                {
                    active = remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);
                }

                return active;
            }
        }

        private void OnEnable()
        {
            if (remoteConfigurationSystem)
            {
                // Runs the returning-user check now with a null event, which the handler never
                // reads.
                OnGamePlaying(null);
                if (IsSkinShopActive)
                {
                    shopButton.SetActive(true);
                }
            }
            
            EventManager.RegisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnGamePlaying(GamePlayingEvent obj)
        {
            if (remoteConfigurationSystem)
            {
                if (!GameStateSystem.Instance.IsNewUser && IsSkinShopActive)
                {
                    shopButton.SetActive(true);
                }
            }

        }
        
        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            if (remoteConfigurationSystem)
            {
                // This is the reverse of OnGamePlaying: new users see the button after a level
                // loads rather than on the playing event.
                if (GameStateSystem.Instance.IsNewUser && IsSkinShopActive)
                {
                    shopButton.SetActive(true);
                }
            }
        }
    }
}
