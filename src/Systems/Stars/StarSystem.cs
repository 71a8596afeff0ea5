using LanroTra;
using LanroTra.Fridge.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;

namespace LanroTra.Systems.Stars
{
	public class StarSystem : BaseSystem<StarSystem>
	{
		private RemoteConfigurationSystem _remoteConfigurationSystem;

		private int currentGridPlacedInNet;

		private int currentAllGrids;

		/// <summary>
		/// Read from outside only through CurrentProgressInLevel, which has no setter.
		/// </summary>
		private float currentProgressInLevel;

		private bool IsRWBasketLevel;

		private RemoteConfigurationSystem remoteConfigurationSystem
		{
			get
			{
				return this._remoteConfigurationSystem;
			}
		}

		/// <summary>
		/// Other classes can read the star count but only this class can assign it.
		/// </summary>
		public int StarCountInCurrentLevel { get; private set; }

		public float CurrentProgressInLevel
		{
			get
			{
				return this.currentProgressInLevel;
			}
		}

		public override void Initialize()
		{
		}

		public override void DeInitialize()
		{
		}

		private void OnRWExist(IsRewardedBasketEvent obj)
		{
		}

		private void OnLevelWin(LevelWinEvent obj)
		{
		}

		private void OnLevelLoaded(LevelUnloadedEvent obj)
		{
		}

		private void OnObjectSpawned(SpawnObjectPoolableEvent obj)
		{
		}

		private void OnObjectDespawned(DespawnObjectPoolableEvent obj)
		{
		}

		private int CalculateStarCount()
		{
			// As written, this returns zero for every level.
			return 0;
		}

		private void CalculateProgress()
		{
		}

		private void ResetValues()
		{
		}

		private void OnGridCount(GridCountEvent gridCountEvent)
		{
		}
	}
}
