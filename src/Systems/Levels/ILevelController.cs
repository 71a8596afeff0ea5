/*
 * Contract for a level's controller: LoadLevel takes the level plus the previously active
 * controller, and the two IEnumerator methods are coroutine bodies that load and unload the
 * level's assets and configuration.
 */
using System.Collections;
using UnityEngine;

namespace LanroTra.Systems.Levels
{
    public interface ILevelController
    {
        public bool IsActive { get; }
        public GameObject gameObject { get; }

        #region Functions

        #region Public Functions
        public void LoadLevel(ILevel iLevel, ILevelController iPreviousLevelController);
        public IEnumerator LoadLevelAssetsAndConfiguration();
        public IEnumerator UnLoadLevelAssetsAndConfiguration();
        #endregion

        #region Subclass Functions

        #endregion

        #endregion
    }
}
