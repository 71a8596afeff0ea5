using System.Collections;
using System.Linq;
using LanroTra.Systems.Levels.Managers;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
    /// <summary>
    /// The order of the spawn managers a level controller drives.
    /// </summary>
    public enum SpawnType
    {
        Level
    }

    /// <summary>
    /// Loads levels of data type T through the scene's spawn managers; LevelSystem picks the controller.
    /// </summary>
    public abstract class BaseLevelController<T> : MonoBehaviour, ILevelController where T : ILevel
    {
        [SerializeField] private bool isActive = true;

        public bool IsActive => isActive;

        /// <summary>
        /// The level being loaded, which the spawn managers build.
        /// </summary>
        protected T Level { get; private set; }

        public void LoadLevel(ILevel iLevel, ILevelController iPreviousLevelController)
        {
            Level = (T) iLevel;
            Initialize();
        }

        protected abstract void Initialize();

        public abstract IEnumerator LoadLevelAssetsAndConfiguration();

        public abstract IEnumerator UnLoadLevelAssetsAndConfiguration();

        /// <summary>
        /// The scene's spawn managers for this data type, in SpawnType order.
        /// </summary>
        protected ISpawnManager<T>[] GetSpawnControllers()
        {
            return FindObjectsOfType<MonoBehaviour>().OfType<ISpawnManager<T>>().ToArray();
        }
    }
}
