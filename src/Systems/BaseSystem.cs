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

        public static T Instance => Gybe.GetSystem<T>();

        protected void Awake()
        {
            Init();
        }

        protected virtual void Start()
        {
        }

        public void Init()
        {
            Gybe.AddSystem<T>(this);
            // Defaults first; the saved values are loaded over them as the system registers.
            SetDefaults();
            SaveSystem.Add(this);

            // Initialize runs only while isInitialized is false.
            if (!isInitialized)
            {
                isInitialized = true;
                Initialize();
            }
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
            // Removes what Init added, so a destroyed system gets no further save or load calls.
            SaveSystem.Remove(this);
            Gybe.RemoveService<T>(this);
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
