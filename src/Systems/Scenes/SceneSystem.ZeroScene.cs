using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes
{
    public partial class SceneSystem
    {
        /// <summary>
        /// Scene 0 only starts the game when the main scene is another one; once a scene has
        /// loaded beside it, it is unloaded.
        /// </summary>
        private void UnloadZeroSceneIfNeeded()
        {
            Scene zeroScene = SceneManager.GetSceneByBuildIndex(0);
            if (zeroScene.isLoaded && mainScene && zeroScene.path != mainScene.ScenePath)
                SceneManager.UnloadSceneAsync(zeroScene);
        }
    }
}
