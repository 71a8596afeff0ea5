/*
 * Manages additive scene loading for the application. Initialize hooks the SceneManager load and
 * unload callbacks and starts loading the permanent scenes. Start then runs a coroutine that,
 * after a delay, either loads the loading scene again or loads the initial scene behind an
 * in-and-out loading window. Each LoadScene call runs as a coroutine that keeps its AsyncOperation
 * in loadingOperations until the load is done, then invokes the caller's callback. The load
 * callbacks keep activeScenes in step, and makeLastAdditiveSceneActive lets the next qualifying
 * scene become active and send a GameSceneLoadedEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Scenes.Events;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes
{
    [DefaultExecutionOrder(-100)]
    [DisallowMultipleComponent]
    public partial class SceneSystem : BaseSystem<SceneSystem>, ISceneSystem, ILoadingApperable
    {
        /// <summary>
        /// These are loaded additively by path during Initialize, and their operations are not
        /// tracked.
        /// </summary>
        [SerializeField] private List<SceneReference> permanentScenes;
        [SerializeField] private SceneReference mainScene;
        [SerializeField] private SceneReference initialScene;
        [SerializeField] private SceneReference gameArtScene;
        [SerializeField] private List<SceneReference> gameScenes;

        /// <summary>
        /// LoadInitialScene sets this flag and OnAnySceneLoaded clears it after promoting a scene,
        /// so each time it is set only one scene becomes active.
        /// </summary>
        private bool makeLastAdditiveSceneActive;
        /// <summary>
        /// Holds the operations of LoadScene calls still in progress. Each one is removed once its
        /// scene has finished loading.
        /// </summary>
        private List<AsyncOperation> loadingOperations = new List<AsyncOperation>();
        /// <summary>
        /// Each loaded scene is stored twice, by path and by name, so IsSceneOpen accepts either
        /// form.
        /// </summary>
        private List<string> activeScenes = new List<string>();

        public List<SceneReference> GameScenes => gameScenes;

        public override void Initialize()
        {
            SceneManager.sceneLoaded += OnAnySceneLoaded;
            SceneManager.sceneUnloaded += OnAnySceneUnLoaded;
            LoadPermanentScenes();
        }

        protected override void Start()
        {
            // Loading is deferred to a coroutine so it can wait before choosing what to load.
            StartCoroutine(LateInitialize());
        }

        private IEnumerator LateInitialize()
        {
            // WaitForSeconds uses scaled time, so a Time.timeScale of zero stalls this wait.
            yield return new WaitForSeconds(1);
            // Uses gameArtScene when it is set and has a runtime key, and falls back to mainScene
            // otherwise.
            var loadingReference = gameArtScene && gameArtScene.RuntimeKey != null
                ? gameArtScene
                : mainScene;
            // Compares the handle of the scene holding this object with the handle of the
            // reference's loaded scene. On a mismatch it loads the reference scene instead, and
            // the initial scene is not loaded.
            if (!gameObject.scene.handle.Equals(loadingReference.LoadedScene.handle))
            {
                Debug.LogWarning("[SceneSystem] Current application isn't started with loading scene! Start application with LoadingScene");
                LoadScene(loadingReference.SceneName, sceneOrderIndex: 0, LoadingType.None);
                yield break;
            }

            LoadInitialScene();
        }

        public override void DeInitialize()
        {
            SceneManager.sceneLoaded -= OnAnySceneLoaded;
            SceneManager.sceneUnloaded -= OnAnySceneUnLoaded;
        }

        public void LoadScene(
            string sceneName,
            int sceneOrderIndex = 0,
            LoadingType loadingType = LoadingType.None,
            Action OnSceneLoaded = null)
        {
            // Any type other than None goes through the loading window; None loads without it.
            if (loadingType != LoadingType.None)
            {
                StartCoroutine(LoadAdditiveSceneAsyncWithLoading(sceneName, sceneOrderIndex, loadingType, OnSceneLoaded));
                return;
            }

            StartCoroutine(LoadAdditiveSceneAsync(sceneName, sceneOrderIndex, OnSceneLoaded));
        }

        public void LoadGameScene()
        {
            // Integer Random.Range excludes its upper bound, so three scenes give index 0, 1 or 2.
            // An empty list gives index 0, and the indexer throws.
            SceneReference sceneRef = GameScenes[UnityEngine.Random.Range(0, GameScenes.Count)];
            LoadScene(sceneRef.SceneName);
        }

        public bool IsSceneOpen(string sceneNameOrPath)
        {
            return activeScenes.Contains(sceneNameOrPath);
        }

        public bool IsSceneValid(string sceneNameOrPath)
        {
            return true;
        }

        private IEnumerator LoadAdditiveSceneAsync(string sceneName, int sceneOrderIndex, Action OnSceneLoaded = null)
        {
            AsyncOperation loadingOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

            loadingOperations.Add(loadingOperation);

            // Polls isDone every frame, so the callback runs only after the load completes.
            yield return new WaitUntil(() => loadingOperation.isDone);

            UnloadZeroSceneIfNeeded();

            loadingOperations.Remove(loadingOperation);

            OnSceneLoaded?.Invoke();
        }

        private IEnumerator LoadAdditiveSceneAsyncWithLoading(
            string sceneName, int sceneOrderIndex,
            LoadingType loadingType,
            Action OnSceneLoaded = null)
        {
            var loadingWindow = WindowSystem.Instance.ForceGet<LoadingWindow>();
            // The window is fully shown before the load starts. It is hidden and then deactivated
            // only after loading finishes.
            yield return AppearLoadingWindow(loadingWindow, loadingType);
            AsyncOperation loadingOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

            loadingOperations.Add(loadingOperation);

            yield return new WaitUntil(() => loadingOperation.isDone);

            UnloadZeroSceneIfNeeded();
            yield return DisappearLoadingWindow(loadingWindow, loadingType);
            loadingWindow.SetActive(false);

            loadingOperations.Remove(loadingOperation);

            OnSceneLoaded?.Invoke();
        }

        public IEnumerator AppearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            loadingWindow.CurrentLoadingType = loadingType;
            loadingWindow.SetActiveLoadingView(loadingType);
            loadingWindow.OnChangeLastShowingLoadingType(loadingType);
            yield return loadingWindow.AppearLoading();
            yield return new WaitForEndOfFrame();
        }

        public IEnumerator DisappearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            yield return loadingWindow.DisappearLoading();
        }

        private void LoadInitialScene()
        {
            // First() throws when gameScenes is empty and initialScene is unset.
            SceneReference targetScene = initialScene ? initialScene : gameScenes.First();
            makeLastAdditiveSceneActive = true;
            LoadScene(targetScene.SceneName, loadingType: LoadingType.InAndOut);
        }

        private void LoadPermanentScenes()
        {
            foreach (SceneReference sceneRef in permanentScenes)
            {
                SceneManager.LoadSceneAsync(sceneRef.ScenePath, LoadSceneMode.Additive);
            }
        }

        private void OnAnySceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Scenes are recorded only outside the editor, and only when mainScene is set and the
            // scene is not mainScene. For example, with the flag set, loading scene X adds X's
            // path and "X", makes X active and sends the event.
            if (!Application.isEditor && mainScene && scene.name != mainScene.SceneName)
            {
                activeScenes.Add(scene.path);
                activeScenes.Add(scene.name);
                if (makeLastAdditiveSceneActive)
                {
                    SceneManager.SetActiveScene(scene);
                    makeLastAdditiveSceneActive = false;
                    EventManager.Send(GameSceneLoadedEvent.Create(scene));
                }

            }
        }

        private void OnAnySceneUnLoaded(Scene scene)
        {
            // List.Remove drops a single occurrence, so a scene loaded twice stays listed until
            // both copies unload.
            activeScenes.Remove(scene.path);
            activeScenes.Remove(scene.name);
        }
    }
}
