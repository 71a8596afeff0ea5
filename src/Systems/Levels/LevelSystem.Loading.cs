using System.Collections;
using LanroTra.Level.UI.Grid;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Scenes.Events;

namespace LanroTra.Systems.Levels
{
    public partial class LevelSystem
    {
        /// <summary>
        /// The session's level opens once the game scene, which holds the spawn managers, has loaded.
        /// </summary>
        private void OnGameSceneLoaded(GameSceneLoadedEvent gameSceneLoadedEvent)
        {
            OpenSessionFirstLevel();
        }

        /// <summary>
        /// The baskets' grid of the level being played, named by its level number; false for any
        /// other number.
        /// </summary>
        public bool TryGetUIGridById(int gridId, out UIGrid uiGrid)
        {
            uiGrid = gridId == currentLevelNumber ? new UIGrid { GridID = gridId } : null;
            return uiGrid != null;
        }

        /// <summary>
        /// Only the current controller stays active.
        /// </summary>
        private void SetControllers()
        {
            foreach (var levelController in levelControllers)
            {
                levelController.gameObject.SetActive(levelController == currentLevelController);
            }
        }

        /// <summary>
        /// The controller's unload runs to its end at once, like its load, so the level is gone before
        /// LevelUnloadedEvent reaches its listeners; its controller becomes the previous one.
        /// </summary>
        private IEnumerator UnloadLevelCoroutine()
        {
            IsLevelReady = false;

            var unloadTask = currentLevelController.UnLoadLevelAssetsAndConfiguration();
            while (unloadTask.MoveNext())
            {
            }

            previousLevelController = currentLevelController;
            EventManager.Send(LevelUnloadedEvent.Create());
            yield break;
        }
    }
}
