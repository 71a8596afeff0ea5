using UnityEngine;

namespace LanroTra.Utilities
{
    /// <summary>
    /// A component reached through Instance: the first one that wakes.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            if (Instance == null)
                Instance = (T)this;
        }
    }
}
