// Stand-in for Unity's SceneManager: the host registers a builder per scene; loading a scene runs its builder,
// wakes the new objects, then reports sceneLoaded. Single loads unload the other scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handleValue;
        public int handle => handleValue;
        private SceneManager.SceneData Data => SceneManager.DataOf(handleValue);
        public string name => Data?.name;
        public string path => Data?.path;
        public bool isLoaded => Data?.loaded ?? false;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool IsValid() => Data != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            int h = handleValue;
            return Engine.SceneObjects().Where(g => g.transform.parent == null && g.sceneRef.handleValue == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.handleValue == b.handleValue;
        public static bool operator !=(Scene a, Scene b) => a.handleValue != b.handleValue;
        public bool Equals(Scene o) => handleValue == o.handleValue;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handleValue;
    }

    public static class SceneManager
    {
        internal class SceneData
        {
            public int handle, buildIndex;
            public string name, path;
            public bool loaded;
        }

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<string> buildOrder = new List<string>();
        private static readonly Dictionary<int, SceneData> scenes = new Dictionary<int, SceneData>();
        private static readonly List<(string path, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static readonly List<(int handle, AsyncOperation op)> pendingUnload = new List<(int, AsyncOperation)>();
        private static int nextHandle = 1;
        private static int activeHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static Scene DontDestroyScene => new Scene { handleValue = -1 };
        internal static Scene? LoadingScene { get; private set; }
        internal static SceneData DataOf(int handle) =>
            handle == -1 ? new SceneData { handle = -1, name = "DontDestroyOnLoad", path = "", loaded = true, buildIndex = -1 }
            : scenes.TryGetValue(handle, out SceneData d) ? d : null;

        /// <summary>Host side: the builder that creates a scene's objects, by path ("Assets/Scenes/Name.unity") or name.</summary>
        public static void Register(string path, Action builder)
        {
            builders[path] = builder;
            buildOrder.Add(path);
        }

        private static string Resolve(string nameOrPath) =>
            builders.ContainsKey(nameOrPath) ? nameOrPath
            : buildOrder.FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == nameOrPath);

        public static int sceneCount => scenes.Values.Count(s => s.loaded);
        public static int sceneCountInBuildSettings => buildOrder.Count;
        public static Scene GetActiveScene() => new Scene { handleValue = activeHandle };
        public static Scene GetSceneAt(int index) => new Scene { handleValue = scenes.Values.Where(s => s.loaded).ElementAt(index).handle };
        public static Scene GetSceneByName(string name) =>
            new Scene { handleValue = scenes.Values.FirstOrDefault(s => s.loaded && (s.name == name || s.path == name))?.handle ?? 0 };
        public static Scene GetSceneByPath(string path) => GetSceneByName(path);
        public static Scene GetSceneByBuildIndex(int index) =>
            new Scene { handleValue = scenes.Values.FirstOrDefault(s => s.loaded && s.buildIndex == index)?.handle ?? 0 };

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene();
            activeHandle = scene.handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        /// <summary>
        /// Builds the scene and fires sceneLoaded before returning, unlike Unity, where LoadScene
        /// finishes on the next frame.
        /// </summary>
        public static void LoadScene(string nameOrPath, LoadSceneMode mode = LoadSceneMode.Single) => Load(nameOrPath, mode, new AsyncOperation());
        public static void LoadScene(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(buildOrder[buildIndex], mode);

        /// <summary>
        /// The load is only queued and runs when ProcessPending is called; it completes there in
        /// one step, with no progress between.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string nameOrPath, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Resolve(nameOrPath) == null)
            {
                Debug.LogError($"Scene '{nameOrPath}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pending.Add((nameOrPath, mode, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(buildOrder[buildIndex], mode);

        /// <summary>
        /// Queues any scene, even the last loaded one or an invalid one, unlike Unity, which
        /// refuses to unload the last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            pendingUnload.Add((scene.handle, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string nameOrPath) => UnloadSceneAsync(GetSceneByName(nameOrPath));
        public static AsyncOperation UnloadSceneAsync(int buildIndex) => UnloadSceneAsync(buildOrder[buildIndex]);

        internal static void ProcessPending()
        {
            foreach (var u in pendingUnload.ToList()) { pendingUnload.Remove(u); Unload(u.handle); u.op.Complete(); }
            foreach (var p in pending.ToList()) { pending.Remove(p); Load(p.path, p.mode, p.op); }
        }

        private static void Load(string nameOrPath, LoadSceneMode mode, AsyncOperation op)
        {
            string path = Resolve(nameOrPath);
            if (path == null) { Debug.LogError($"Scene '{nameOrPath}' is not registered"); return; }
            if (mode == LoadSceneMode.Single)
                foreach (SceneData s in scenes.Values.Where(s => s.loaded).ToList()) Unload(s.handle);
            var data = new SceneData { handle = nextHandle++, name = Path.GetFileNameWithoutExtension(path), path = path, buildIndex = buildOrder.IndexOf(path) };
            scenes[data.handle] = data;
            var scene = new Scene { handleValue = data.handle };
            Scene? outer = LoadingScene;
            LoadingScene = scene;
            try { Engine.Deferred(builders[path]); }
            finally { LoadingScene = outer; }
            data.loaded = true;
            if (mode == LoadSceneMode.Single || activeHandle == 0 || DataOf(activeHandle)?.loaded != true) SetActiveScene(scene);
            op.Complete();
            sceneLoaded?.Invoke(scene, mode);
        }

        private static void Unload(int handle)
        {
            if (!scenes.TryGetValue(handle, out SceneData data) || !data.loaded) return;
            var scene = new Scene { handleValue = handle };
            foreach (GameObject root in scene.GetRootGameObjects()) Engine.DestroyNow(root);
            data.loaded = false;
            if (activeHandle == handle)
                activeHandle = scenes.Values.FirstOrDefault(s => s.loaded)?.handle ?? 0;
            sceneUnloaded?.Invoke(scene);
        }

        internal static void Reset()
        {
            builders.Clear(); buildOrder.Clear(); scenes.Clear(); pending.Clear(); pendingUnload.Clear();
            activeHandle = 0; nextHandle = 1; LoadingScene = null;
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
    }
}
