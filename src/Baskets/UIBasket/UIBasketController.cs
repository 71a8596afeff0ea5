/*
 * Shows or hides the UI basket grid according to the USE_UI_BASKET remote config flag. Initialize
 * fills the grid and then applies the flag, and every level load applies it again. While the
 * component is enabled, a swipe down on levels below the LEVEL_HAND config value clicks the middle
 * tile's last selected button controller.
 */
using System.Collections.Generic;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.Baskets.UIBasket
{
    public class UIBasketController : MonoBehaviour
    {
        [SerializeField] private UIBasketGridController gridController;

        private CanvasGroup canvasGroup;

        private BasketManager _basketManager;

        /// <summary>
        /// FindObjectOfType searches the scene, so the result is cached once it is non-null.
        /// </summary>
        private BasketManager basketManager => _basketManager ??= FindObjectOfType<BasketManager>();
        
        private RemoteConfigurationSystem _remoteConfigurationSystem;

        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();

        private LevelSystem _levelSystem;

        private LevelSystem levelSystem => _levelSystem ??= Gybe.GetSystem<LevelSystem>();

        private InputSystem _inputSystem;
        
        private InputSystem inputSystem => _inputSystem ??= Gybe.GetSystem<InputSystem>();
        
        /// <summary>
        /// The flag is read from remote config on every access, with no caching.
        /// </summary>
        private bool useUIBaskets => remoteConfigurationSystem.GetBool(RemoteConfigKeys.USE_UI_BASKET);

        private void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        public void Initialize(List<Level.BasketData> basketDatas, Dictionary<Level.BasketData,int> idDict)
        {
            gridController.Initialize(basketDatas,idDict);
            
            if (remoteConfigurationSystem.GetBool(RemoteConfigKeys.USE_UI_BASKET))
            {
                Debug.Log("UI Baskets is active");
            }
            else
            {
                Debug.Log("UI Baskets is NOT active");
            }

            // Visibility is applied after the grid exists, so a hidden grid still holds its tiles.
            SetActiveBasketType();
        }

        public void DeInitialize()
        {
            gridController.DeInitialize();
        }

        private void OnEnable()
        {
            inputSystem.OnSwipeDown += StopTutorial;
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoad);
            EventManager.RegisterHandler<BasketsReadyEvent>(OnBasketsReady);
        }

        private void OnDisable()
        {
            inputSystem.OnSwipeDown -= StopTutorial;
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<BasketsReadyEvent>(OnBasketsReady);
        }

        private void StopTutorial(Vector2 arg0)
        {
            // Example: with LEVEL_HAND set to 3, a swipe on level 2 clicks the tile and a swipe on
            // level 3 or higher does nothing.
            if (levelSystem.CurrentLevelNumber >= remoteConfigurationSystem.GetFloat(RemoteConfigKeys.LEVEL_HAND, 0))
            {
                return;
            }
            else
            {
                // middleTile is only set when the grid was built with at least two baskets, so
                // this path needs that.
                gridController.middleTile.GetComponent<TileButtonController>().LastSelectedTileButtonController.SendHandler(
                             TileButtonController.TileButtonEvents.Clicked);
            }
            
        }

        private void OnLevelLoad(LevelLoadedEvent obj)
        {
            // Checking the flag on each level load lets a changed remote value take effect between
            // levels.
            SetActiveBasketType();
        }

        private void OnBasketsReady(BasketsReadyEvent obj)
        {
        }

        private void SetActiveBasketType()
        {
            SetCanvasGroupActive(useUIBaskets);
        }

        private void SetCanvasGroupActive(bool isActive)
        {
            // Hiding with the CanvasGroup keeps the GameObject active, so its event handlers stay
            // registered while it is invisible and ignores input.
            canvasGroup.alpha = isActive ? 1 : 0;
            canvasGroup.interactable = isActive;
            canvasGroup.blocksRaycasts = isActive;
        }
    }
}
