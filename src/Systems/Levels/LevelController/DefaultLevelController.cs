using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Managers;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
    public partial class DefaultLevelController : BaseLevelController<LevelData> 
    {
        private ISpawnManager<LevelData>[] _spawnControllers;

        /// <summary>
        /// Built on first access and cached, so later reads reuse the same array.
        /// </summary>
        private ISpawnManager<LevelData>[] spawnControllers =>
            _spawnControllers ?? ( _spawnControllers = GetSpawnControllers() );

        protected override void Initialize ( )
        {
            GetSpawnControllers ( );

            var initTask = LoadLevelAssetsAndConfiguration ( );

            while ( initTask.MoveNext ( ) )
            {
                print ( "Iterating..." );
            }
        }

        public override IEnumerator LoadLevelAssetsAndConfiguration ( )
        {
            // The array is indexed by the SpawnType value, so its order must match that enum.
            spawnControllers[ ( int ) SpawnType.Level ].Spawn ( Level );
            yield return null;
        }

        public override IEnumerator UnLoadLevelAssetsAndConfiguration ( )
        {
            // The log below runs only after the level has been taken down.
            spawnControllers[ ( int ) SpawnType.Level ].Desapwn ( );
            yield return null;

            Debug.Log ( "Level has been unloaded" );
        }
    }
}
