/*
 * Abstract MonoBehaviour implementing ISpawnManager<LevelData>, leaving Spawn and Desapwn to
 * subclasses so spawners can sit on scene objects.
 */
using LanroTra.Systems.Levels.Data;
using UnityEngine;

namespace LanroTra.Systems.Levels.Managers
{
    public abstract class LevelDataSpawnController : MonoBehaviour, ISpawnManager<LevelData>
    {
        #region Properties

        #endregion

        #region Built-In Functions
        #endregion

        #region Public Functions

        public abstract void Spawn(LevelData data);
        public abstract void Desapwn();

        #endregion
    }
}
