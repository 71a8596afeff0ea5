/*
 * Keeps a registry of live windows and instantiates windows from prefabs. The list is created on
 * the first Add. Until then, Get returns default. Lookups by type return the first registered
 * window that is of type T, so a subclass also matches its base type. ForceGet returns a
 * registered window or creates one. Show, Hide and IsVisible act on Get's result: they do nothing,
 * or return false, when no window of that type is registered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Windows
{
    [DisallowMultipleComponent]
    public class WindowSystem : BaseSystem<WindowSystem>
    {
        public const int PLANE_DISTANCE = 100;

        #region Serialized Fields

        [SerializeField]
        private List<BaseWindow> windowPrefabs;
        #endregion
        #region Private Fields

        private List<IWindow> windows;
        #endregion
        #region Public Properties

        public List<BaseWindow> WindowPrefabs => windowPrefabs;
        public List<IWindow> Windows => windows;
        #endregion
        #region Public Methods

        public override void Initialize()
        {
        }

        /// <summary>
        /// Duplicates are not checked; adding the same panel twice stores it twice.
        /// </summary>
        public void Add(IWindow panel)
        {
            if(windows == null)
                windows = new List<IWindow>();
            windows.Add(panel);

            GetShop();
        }

        public void Remove(IWindow panel)
        {
            if(windows.Contains(panel))
            {
                windows.Remove(panel);
            }
        }

        /// <summary>
        /// A given prefab wins; otherwise the first prefab in windowPrefabs that is a T is cloned.
        /// The cast goes through object so that any IWindow type can be returned. The new instance
        /// is not added to windows here.
        /// </summary>
        public T Create<T>(IWindow prefab = default(IWindow)) where T : IWindow
        {
            return prefab != null ? (T)(object)Instantiate(prefab as BaseWindow)
                : (T)(object)Instantiate(windowPrefabs.Find(x => x is T));
        }

        public T Get<T>() where T : IWindow
        {
            if (windows == null)
                return default(T);
            // Find returns the earliest match, so when two windows are of type T, the one added
            // first is returned.
            return (T)this.windows.Find(x => x is T);
        }

        public T ForceGet<T>(IWindow prefab = default(IWindow)) where T : IWindow
        {
            T window = Get<T>();
            // For example, if no window of type T is registered, Get returns null and a new
            // instance is created from the prefab.
            return window != null ? window : Create<T>(prefab);
        }

        public void Show<T>(float? delay = null, float? duration = null) where T : IWindow
        {
            Get<T>()?.Appear(delay, duration);
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : IWindow
        {
            Get<T>()?.Disappear(delay, duration);
        }

        public bool IsVisible<T>() where T : IWindow
        {
            // Returns false both when the window is hidden and when none of type T is registered.
            return Get<T>()?.IsVisible ?? false;
        }

        private void GetShop()
        {
            Get<GroceryShopWindow>();
        }
        #endregion
    }
}
