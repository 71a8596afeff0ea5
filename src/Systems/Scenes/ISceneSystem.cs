/*
 * Scene contract: LoadScene takes a name, an order index (default 0), a loading style (default
 * None) and an optional callback; the two bool queries accept a scene name or path.
 */
using System;
using System.Collections.Generic;
using LanroTra.Systems.Windows.Loading;

namespace LanroTra.Systems.Scenes
{
    public interface ISceneSystem {
        #region Properties
        public List<SceneReference> GameScenes { get; }
        #endregion

        #region Functions
        public void LoadScene(string sceneName, int sceneOrderIndex = 0, LoadingType loadingType = LoadingType.None, Action OnSceneLoaded = null);
        public bool IsSceneOpen(string sceneNameOrPath);
        public bool IsSceneValid(string sceneNameOrPath);
        #endregion
    }
}
