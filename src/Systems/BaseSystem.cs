using LanroTra.Systems.Save;
using UnityEngine;

namespace LanroTra.Systems
{
    /// <summary>
    /// T is the deriving type itself, so each system has its own generic base.
    /// </summary>
    [DisallowMultipleComponent]
    public class BaseSystem<T> : MonoBehaviour, ISystem, ISavable where T : BaseSystem<T>
    {
        private bool isInitialized;

        protected void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        public void Init()
        {
            SaveManager.OnPreSave += PreSave;
            SaveManager.Instance.Save += Save;
            SaveManager.Instance.PostLoad += PostLoad;
            SaveManager.Instance.Load += Load;

            SaveManager.Instance.Add(this);

            // Initialize runs only while isInitialized is false; the save hooks above are added on
            // every Init call.
            if (!isInitialized)
                Initialize();
        }

        public virtual void Initialize()
        {
        }

        private void OnDestroy()
        {
            DeInitialize();
        }

        public virtual void DeInitialize()
        {
            // Removes the same four handlers Init added, so a destroyed system gets no further
            // save or load calls.
            SaveManager.OnPreSave -= PreSave;
            SaveManager.Instance.Save -= Save;
            SaveManager.Instance.PostLoad -= PostLoad;
            SaveManager.Instance.Load -= Load;
        }

        public void Load()
        {
        }

        public virtual void PostLoad()
        {
        }

        public virtual void PreSave()
        {
        }

        public void Save()
        {
        }

        public virtual void SetDefaults()
        {
        }
    }
}
